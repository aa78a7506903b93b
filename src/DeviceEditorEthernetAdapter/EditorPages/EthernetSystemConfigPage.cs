/*
 * A WinForms editor page that binds an Ethernet adapter's interface name and IP settings to an
 * InterfaceModel, with a second set for a redundant controller that is shown only when a
 * redundancy configuration is found. register must run before any other member, because it creates
 * the model, the adapter over the model's redundant fields, and the UpdateHandler that loads and
 * saves the model. Text boxes push edits into the model, and the model's PropertyChanged pushes
 * values back; inequality checks stop the two directions from echoing each other. Picking an
 * adapter in the dialog copies its values into the model and saves at once.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters;
using PELTELOR.ElreVia.Core.OnlineHelp;
using PELTELOR.ElreVia.Redundancy;
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.EditorPages
{
    [AssociatedOnlineHelpTopic("core_Ethernet_Adapter_Configuration_Editor.chm::/_enad_edt_general.htm")]
    [AssociatedOnlineHelpTopic("core_Ethernet_Adapter_Configuration_Editor.chm::/core_deviceeditorethernetadapter_editor_home.htm")]
    [AssociatedOnlineHelpTopic("core.DeviceEditorEthernetAdapter.editor.chm::/core_deviceeditorethernetadapter_editor_home.htm")]
    public class EthernetSystemConfigPage : UserControl, IEditorPage, IEditorPageAppearance
    {
        private UpdateHandler updateHandler = null;
        private EthernetEditor editor = null;
        /// <summary>
        /// Holds both the primary values and the R-suffixed redundant values; configModelR is only
        /// a view over this same instance.
        /// </summary>
        private InterfaceModel configModel = null;
        /// <summary>
        /// Lets the second IPParameterControl edit the redundant fields through the same
        /// IIPParameters interface the first control uses.
        /// </summary>
        private IPParametersRAdapter configModelR;

        private System.ComponentModel.IContainer components = null;
        private Label _interfaceLabel;
        private TextBox _interfaceNameTextBox;
        private Button _selectInterfaceButton;
        private IPParameterControl ipParameterControl;
        private CheckBox _cBAdjustSystemSettings;
        private Panel panelRedundanctPLCSettings;
        private IPParameterControl ipParameterControlR;
        private Button _selectInterfaceButtonR;
        private TextBox _interfaceNameTextBoxR;
        private Label label2;
        private Label label1;

        #region Init

        public EthernetSystemConfigPage()
        {
            InitializeComponent();
        }

        #endregion


        #region EditorPage


        public string PageIdentifier
        {
            get { return "EthernetSystemConfigPage"; }
        }

        public string PageName
        {
            get { return Strings.ConfigPageName; }
        }

        public System.Drawing.Icon Icon
        {
            get { return null; }
        }

        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Every other member dereferences the fields set here, so this call has to come first.
        /// </summary>
        public void register(EthernetEditor editor)
        {
            this.editor = editor;
            configModel = new InterfaceModel();
            configModelR = new IPParametersRAdapter(configModel);

            // create updateHandler and register for changes to required objects
            updateHandler = new UpdateHandler(editor, configModel);
            
            // The model is loaded before Init, so the primary IP control starts from the loaded
            // values.
            updateHandler.Reload();
            ipParameterControl.Init(configModel, false);

            // Attached after the first Reload, so property changes raised during that load do not
            // reach configModel_PropertyChanged.
            configModel.PropertyChanged += new PropertyChangedEventHandler(configModel_PropertyChanged);
            
            _interfaceNameTextBox.TextChanged += new EventHandler(_interfaceNameTextBox_TextChanged);

            bool bShowRedundancyConfig = false;
            // The redundant text box and IP control are wired only when a device object is
            // associated; otherwise the panel stays hidden.
            IDeviceObject iDeviceObject = editor.ConnectorEditorFrame.GetAssociatedDeviceObject(false);
            if (iDeviceObject != null)
            {
                bShowRedundancyConfig = RedundancyConfig.CheckRedundanyConfig(iDeviceObject.MetaObject.ProjectHandle, iDeviceObject.MetaObject.ObjectGuid);
                _interfaceNameTextBoxR.TextChanged += new EventHandler(_interfaceNameTextBoxR_TextChanged);
                ipParameterControlR.Init(configModelR, false);
            }

            panelRedundanctPLCSettings.Visible = bShowRedundancyConfig;
        }

        /// <summary>
        /// Only the update handler is released; the event subscriptions made in register stay
        /// attached.
        /// </summary>
        public void unregister(EthernetEditor editor)
        {
            updateHandler.Dispose();
        }

        /// <summary>
        /// Reloads the model, then redraws both IP parameter controls from it.
        /// </summary>
        public void Reload()
        {
            updateHandler.Reload();
            ipParameterControl.DisplayModelValues(configModel);
            ipParameterControlR.DisplayModelValues(configModelR);
        }

        public void Save(bool bCommit)
        {
            updateHandler.Save(bCommit);
        }

		#endregion

        #region Event Handlers

        /// <summary>
        /// Mirrors model changes into the controls. The checks avoid setting an identical text,
        /// which would raise TextChanged and write back into the model.
        /// </summary>
        private void configModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "InterfaceName":
                    if (_interfaceNameTextBox.Text != configModel.InterfaceName)
                    {
                        _interfaceNameTextBox.Text = configModel.InterfaceName;
                    }
                    // An empty name or a read-only NIC disables and unchecks the system-settings
                    // box; the uncheck runs _cBAdjustSystemSettings_CheckedChanged, which clears
                    // ChangeSystemSettings unless the NIC is read-only.
                    if (configModel.InterfaceName.Equals(string.Empty) || configModel.ReadOnlyNIC)
                    {
                        EnableControls(false);
                        _cBAdjustSystemSettings.Checked = false;
                    }
                    else
                    {
                        // EnableControls can still veto this, see there.
                        EnableControls(true);
                    }
                    break;

                case "ChangeSystemSettings":
                    // Only ever checks the box; a model value of false does not uncheck it here.
                    // ChangeSystemSettings is already true, so the CheckedChanged this raises
                    // skips the confirmation prompt.
                    if ((_cBAdjustSystemSettings.Checked == false) && (configModel.ChangeSystemSettings == true)) 
                    {
                        _cBAdjustSystemSettings.Checked = configModel.ChangeSystemSettings;
                    }
                    break;

                case "InterfaceNameR":
                    if (_interfaceNameTextBoxR.Text != configModel.InterfaceNameR)
                    {
                        _interfaceNameTextBoxR.Text = configModel.InterfaceNameR;
                    }
                    break;
            }
        }

        /// <summary>
        /// The comparison keeps a value that came from the model from being written back to it.
        /// </summary>
        void _interfaceNameTextBox_TextChanged(object sender, EventArgs e)
        {
            string sNewString = _interfaceNameTextBox.Text;
            if (sNewString != configModel.InterfaceName)
            {
                configModel.InterfaceName = sNewString;
            }
        }

        private void _selectInterfaceButton_Click(object sender, EventArgs e)
        {
            // Guid.Empty goes to the adapter dialog when the connector is missing or is not an
            // IConnector3.
            Guid deviceGuid = Guid.Empty;
            IConnector3 conn = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, false) as IConnector3;
            if (conn != null)
            {
                deviceGuid = conn.GetHost().MetaObject.ObjectGuid;
            }

            DialogResult dialogResult = DialogResult.None;
            // The dialog starts from the current interface name; the model changes only on OK with
            // a returned adapter.
            IAdapterInfo info = APEnvironment.CreateNetworkAdapterFactory().GetAdapter(deviceGuid, this.configModel.InterfaceName, this, out dialogResult);
            if (info != null && dialogResult == DialogResult.OK)
            {
                configModel.InterfaceName = info.AdapterName;
                configModel.MAC = info.GetAdapterMAC();
                // IP values come from the host adapter only for non-legacy adapters and only while
                // the system-settings option is off, so addresses in the model are kept when that
                // option is on.
                if (!info.AdapterLegacy)
                {
                    if (_cBAdjustSystemSettings.Checked == false)
                    {
                        configModel.IPAddress = info.GetAdapterIPAddress();
                        configModel.SubnetMask = info.GetAdapterSubnetMask();
                        configModel.DefaultGateway = info.GetAdapterDefaultGateway();
                    }
                }

                // The IP control is redrawn from the model before the immediate save.
                this.ipParameterControl.DisplayModelValues(configModel);

                //process changes 
                this.updateHandler.Save(true);
            }
        }

        void _interfaceNameTextBoxR_TextChanged(object sender, EventArgs e)
        {
            string sNewString = _interfaceNameTextBoxR.Text;
            if (sNewString != configModel.InterfaceNameR)
            {
                configModel.InterfaceNameR = sNewString;
            }
        }

        /// <summary>
        /// Unlike the primary button, the device GUID comes from the redundancy object; with no
        /// associated device or no redundancy object the click does nothing.
        /// </summary>
        private void _selectInterfaceButtonR_Click(object sender, EventArgs e)
        {
            IDeviceObject dvObj = editor.ConnectorEditorFrame.GetAssociatedDeviceObject(false);
            if (dvObj == null)
                return;

            IRedundancyObject redObj = RedundancyConfig.GetRedundancyObject(dvObj.MetaObject.ProjectHandle, dvObj.MetaObject.ObjectGuid);
            if (redObj == null)
                return;

            Guid deviceGuid = redObj.DeviceObjectGuid;

            DialogResult dialogResult = DialogResult.None;
            IAdapterInfo info = APEnvironment.CreateNetworkAdapterFactory().GetAdapter(deviceGuid, this.configModel.InterfaceNameR, this, out dialogResult);
            if (info != null && dialogResult == DialogResult.OK)
            {
                // Only the name and IP values are taken for the redundant side; no MAC is stored.
                // The same system-settings box decides whether the IP values are overwritten.
                configModel.InterfaceNameR = info.AdapterName;
                if (!info.AdapterLegacy)
                {
                    if (_cBAdjustSystemSettings.Checked == false)
                    {
                        configModel.IPAddressR = info.GetAdapterIPAddress();
                        configModel.SubnetMaskR = info.GetAdapterSubnetMask();
                        configModel.DefaultGatewayR = info.GetAdapterDefaultGateway();
                    }
                }

                this.ipParameterControlR.DisplayModelValues(configModelR);

                //process changes 
                this.updateHandler.Save(true);
            }
        }

        private void _cBAdjustSystemSettings_CheckedChanged(object sender, EventArgs e)
        {
            // With a read-only NIC, checking only reports an error: the box stays checked and
            // ChangeSystemSettings is left unchanged.
            if ((_cBAdjustSystemSettings.Checked == true) && (configModel.ReadOnlyNIC == true))
            {
                APEnvironment.MessageService.Error(Strings.ErrorReadOnlyNIC, Strings.ErrorReadOnlyNIC, null);
            }
            else
                if ((_cBAdjustSystemSettings.Checked == true) && (configModel.ChangeSystemSettings == false))
                {
                    // Turning the option on needs confirmation with No as the default; declining
                    // unchecks the box, which re-enters this handler with Checked false and
                    // changes nothing more.
                    if (APEnvironment.MessageService.Prompt
                        (
                            String.Format(Strings.PromptChangeComSettings, configModel.InterfaceName),
                            PELTELOR.ElreVia.Core.PromptChoice.YesNo,
                            PELTELOR.ElreVia.Core.PromptResult.No,
                            Strings.PromptChangeComSettings,
                            null) == PELTELOR.ElreVia.Core.PromptResult.Yes)
                    {
                        configModel.ChangeSystemSettings = true;
                    }
                    else
                    {
                        _cBAdjustSystemSettings.Checked = false;
                    }
                }

            // Unchecking clears the model flag, except on a read-only NIC, where the flag is kept.
            if ((_cBAdjustSystemSettings.Checked == false) && (configModel.ChangeSystemSettings == true) && (configModel.ReadOnlyNIC == false))
            {
                configModel.ChangeSystemSettings = false;
            }
        }
        
        #endregion

        #region not visible methods

        /// <summary>
        /// An enable request is vetoed when system settings are unavailable or the NIC is
        /// read-only, while a disable request always applies. Example: EnableControls(true) with
        /// SystemSettingsAvailable false leaves the box disabled.
        /// </summary>
        private void EnableControls(bool bEnable)
        {
            if (bEnable)
            {
                if ((!configModel.SystemSettingsAvailable) || (configModel.ReadOnlyNIC))
                    bEnable = false;
            }

            _cBAdjustSystemSettings.Enabled = bEnable;
        }


        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The redundant controls sit inside panelRedundanctPLCSettings, so the single Visible
        /// switch in register shows or hides all of them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EthernetSystemConfigPage));
            this._interfaceLabel = new System.Windows.Forms.Label();
            this._interfaceNameTextBox = new System.Windows.Forms.TextBox();
            this._selectInterfaceButton = new System.Windows.Forms.Button();
            this._cBAdjustSystemSettings = new System.Windows.Forms.CheckBox();
            this.ipParameterControl = new PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters.IPParameterControl();
            this.panelRedundanctPLCSettings = new System.Windows.Forms.Panel();
            this.ipParameterControlR = new PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters.IPParameterControl();
            this._selectInterfaceButtonR = new System.Windows.Forms.Button();
            this._interfaceNameTextBoxR = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelRedundanctPLCSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // _interfaceLabel
            // 
            resources.ApplyResources(this._interfaceLabel, "_interfaceLabel");
            this._interfaceLabel.Name = "_interfaceLabel";
            // 
            // _interfaceNameTextBox
            // 
            resources.ApplyResources(this._interfaceNameTextBox, "_interfaceNameTextBox");
            this._interfaceNameTextBox.Name = "_interfaceNameTextBox";
            // 
            // _selectInterfaceButton
            // 
            resources.ApplyResources(this._selectInterfaceButton, "_selectInterfaceButton");
            this._selectInterfaceButton.Name = "_selectInterfaceButton";
            this._selectInterfaceButton.UseVisualStyleBackColor = true;
            this._selectInterfaceButton.Click += new System.EventHandler(this._selectInterfaceButton_Click);
            // 
            // _cBAdjustSystemSettings
            // 
            resources.ApplyResources(this._cBAdjustSystemSettings, "_cBAdjustSystemSettings");
            this._cBAdjustSystemSettings.Name = "_cBAdjustSystemSettings";
            this._cBAdjustSystemSettings.UseVisualStyleBackColor = true;
            this._cBAdjustSystemSettings.CheckedChanged += new System.EventHandler(this._cBAdjustSystemSettings_CheckedChanged);
            // 
            // ipParameterControl
            // 
            this.ipParameterControl.IsOnline = false;
            resources.ApplyResources(this.ipParameterControl, "ipParameterControl");
            this.ipParameterControl.Name = "ipParameterControl";
            // 
            // panelRedundanctPLCSettings
            // 
            this.panelRedundanctPLCSettings.Controls.Add(this.ipParameterControlR);
            this.panelRedundanctPLCSettings.Controls.Add(this._selectInterfaceButtonR);
            this.panelRedundanctPLCSettings.Controls.Add(this._interfaceNameTextBoxR);
            this.panelRedundanctPLCSettings.Controls.Add(this.label2);
            this.panelRedundanctPLCSettings.Controls.Add(this.label1);
            resources.ApplyResources(this.panelRedundanctPLCSettings, "panelRedundanctPLCSettings");
            this.panelRedundanctPLCSettings.Name = "panelRedundanctPLCSettings";
            // 
            // ipParameterControlR
            // 
            this.ipParameterControlR.IsOnline = false;
            resources.ApplyResources(this.ipParameterControlR, "ipParameterControlR");
            this.ipParameterControlR.Name = "ipParameterControlR";
            // 
            // _selectInterfaceButtonR
            // 
            resources.ApplyResources(this._selectInterfaceButtonR, "_selectInterfaceButtonR");
            this._selectInterfaceButtonR.Name = "_selectInterfaceButtonR";
            this._selectInterfaceButtonR.UseVisualStyleBackColor = true;
            this._selectInterfaceButtonR.Click += new System.EventHandler(this._selectInterfaceButtonR_Click);
            // 
            // _interfaceNameTextBoxR
            // 
            resources.ApplyResources(this._interfaceNameTextBoxR, "_interfaceNameTextBoxR");
            this._interfaceNameTextBoxR.Name = "_interfaceNameTextBoxR";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // EthernetSystemConfigPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panelRedundanctPLCSettings);
            this.Controls.Add(this._cBAdjustSystemSettings);
            this.Controls.Add(this.ipParameterControl);
            this.Controls.Add(this._selectInterfaceButton);
            this.Controls.Add(this._interfaceNameTextBox);
            this.Controls.Add(this._interfaceLabel);
            this.Name = "EthernetSystemConfigPage";
            resources.ApplyResources(this, "$this");
            this.panelRedundanctPLCSettings.ResumeLayout(false);
            this.panelRedundanctPLCSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    /// <summary>
    /// Maps the IIPParameters properties onto the model's R-suffixed properties; reads and writes
    /// go straight to the shared InterfaceModel, and this class keeps no values of its own.
    /// </summary>
    internal class IPParametersRAdapter : IIPParameters
    {
        InterfaceModel model;

        internal IPParametersRAdapter(InterfaceModel model)
        {
            this.model = model;
        }

        public byte[] IPAddress
        {
            get { return model.IPAddressR; }
            set { model.IPAddressR = value; }
        }

        public byte[] SubnetMask
        {
            get { return model.SubnetMaskR; }
            set { model.SubnetMaskR = value; }
        }

        public byte[] DefaultGateway
        {
            get { return model.DefaultGatewayR; }
            set { model.DefaultGatewayR = value; }
        }
    }
}
