/*
 * Lets the user pick one of a device's network adapters from a modal dialog and returns that
 * adapter's info, or null. GetAdapter opens an online service for the device and reads its adapter
 * list. When that query reports code 770, it retries with a legacy query, and it turns any
 * remaining nonzero code into an error message. The adapter list, the configured adapter string
 * and the four display flags, all true by default, go to the form before it is shown. The finally
 * block closes the service and disposes the form whenever they were created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.DeviceEditor;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters
{
    [TypeGuid("{C3B89DF9-BD03-42AD-B276-38685D85E91A}")]
    public class NetworkAdapter: INetworkAdapterFactory
    {
        public IAdapterInfo GetAdapter(Guid deviceGuid, string configuredAdapter, System.Windows.Forms.UserControl owner, out System.Windows.Forms.DialogResult dialogResult)
        {
            // Assigned first so the out parameter is set on every path; it stays None if anything
            // fails before the dialog opens.
            dialogResult = DialogResult.None;
            IAdapterInfo retAdapter = null;

            NetworkAdapterService service = null;
            NetworkAdapterForm frm = null;

            try
            {
                service = new NetworkAdapterService();
                // Only opening the service runs under the wait cursor; the finally block restores
                // the cursor if opening throws.
                if (owner != null) owner.Cursor = Cursors.WaitCursor;
                service.OpenOnlineService(deviceGuid);
                if (owner != null) owner.Cursor = Cursors.Default;
                ushort errorCode;
                List<AdapterInfo> infos = service.GetAdapterInfo(out errorCode);

                if (errorCode == 770)
                {
                    infos = service.GetLegacyAdapterInfo(out errorCode);
                }

                if (errorCode != 0)
                {
                    string msg;
                    // Unknown codes fall back to hex, e.g. 771 gives "Unknown Service-Error: 303".
                    if (!APEnvironment.OnlineUtilitySystemInstance.TryGetServiceErrorString(errorCode, out msg))
                        msg = $"Unknown Service-Error: {errorCode:x}";
                    // Caught below: the text is shown through the message service and the method
                    // returns null.
                    throw new Exception(msg);
                }

                frm = new NetworkAdapterForm();
                frm.Init(infos, configuredAdapter);
                frm.DisplayIPAddress(DisplayIPAddress);
                frm.DisplaySubnetMask(DisplaySubnetMask);
                frm.DisplayDefaultGateway(DisplayDefaultGateway);
                frm.DisplayMAC(DisplayMAC);
                dialogResult = frm.ShowDialog(APEnvironment.FrameForm);
                // An OK result with no selected adapter still returns null while dialogResult
                // reports OK.
                if (dialogResult == DialogResult.OK && frm.Model.SelectedAdapter != null)
                {
                    retAdapter = frm.Model.SelectedAdapter;
                }
            }
            catch (Exception ex)
            {
                APEnvironment.MessageService.Error(ex.Message, "Exception");
            }
            finally
            {
                if (service != null)
                {
                    try
                    {
                        // Close failures are swallowed so the form is still disposed and the
                        // cursor reset.
                        service.CloseService();
                    }
                    catch { }
                }
                if (frm != null) frm.Dispose();
                if (owner != null) owner.Cursor = Cursors.Default;
            }
            return retAdapter;
        }

        private bool _displayIPAddress = true;
        public bool DisplayIPAddress
        {
            get
            {
                return _displayIPAddress;
            }
            set
            {
                _displayIPAddress = value;
            }
        }


        private bool _displaySubnetMask = true;
        public bool DisplaySubnetMask
        {
            get
            {
                return _displaySubnetMask;
            }
            set
            {
                _displaySubnetMask = value;
            }
        }

        private bool _displayDefaultGateway = true;
        public bool DisplayDefaultGateway
        {
            get
            {
                return _displayDefaultGateway;
            }
            set
            {
                _displayDefaultGateway = value;
            }
        }

        private bool _displayMAC = true;
        public bool DisplayMAC
        {
            get
            {
                return _displayMAC;
            }
            set
            {
                _displayMAC = value;
            }
        }
    }
}
