/*
 * Holds the network interface settings that an editor page binds to, and moves them between the
 * page and a connector's host parameter set. LoadData reads the interface name, IP address, subnet
 * mask, gateway, a read-only interface name, the change-system-settings flag and a second set from
 * parameters 200 to 203. SaveData writes these back and creates parameter 12 first if the
 * connector lacks it. Most setters raise NotifyPropertyChanged so bound views refresh, but MAC has
 * no notification and SystemSettingsAvailable is read-only.
 */
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters;
using System;
using System.Net.NetworkInformation;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Online;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.EditorPages
{
    class InterfaceModel : AbstractViewModel, IIPParameters
    {
        private string _interfaceName;
        /// <summary>
        /// LoadData never reads the MAC, so unless a caller sets it, SaveData writes these six zero
        /// bytes to parameter 9.
        /// </summary>
        private byte[] _MAC = new byte[6] { 0, 0, 0, 0, 0, 0 };

        /// <summary>
        /// These defaults last only until LoadData replaces them with whatever the parameter set
        /// returns.
        /// </summary>
        private byte[] ipAddress = new byte[4] { 192, 168, 0, 1 };
        private byte[] subnetMask = new byte[4] { 0, 0, 0, 0 };
        private byte[] gateway = new byte[4] { 0, 0, 0, 0 };

        private bool xChangeSystemSettings = false;
        private bool xSystemSettingsAvailable = false;

        private byte[] ipAddressR = new byte[4] { 192, 168, 0, 1 };
        private byte[] subnetMaskR = new byte[4] { 0, 0, 0, 0 };
        private byte[] gatewayR = new byte[4] { 0, 0, 0, 0 };

        private string _interfaceNameR = null;

        /// <summary>
        /// Holds the interface name from parameter 10000003; ReadOnlyNIC compares it against
        /// InterfaceName.
        /// </summary>
        private string _sReadOnlyNIC = string.Empty;
        private bool _bReadOnlyNIC = false;

        #region DataBindings
        public string InterfaceName
        {
            get
            {
                return this._interfaceName;
            }
            set
            {
                this._interfaceName = value;
                base.NotifyPropertyChanged("InterfaceName");
            }
        }

        public byte[] MAC
        {
            get
            {
                return this._MAC;
            }
            set
            {
                this._MAC = value;
            }
        }

        public byte[] IPAddress
        {
            get
            {
                return this.ipAddress;
            }
            set
            {
                this.ipAddress = value;
                base.NotifyPropertyChanged("IPAddress");
            }
        }

        public byte[] SubnetMask
        {
            get
            {
                return this.subnetMask;
            }
            set
            {
                this.subnetMask = value;
                base.NotifyPropertyChanged("SubnetMask");
            }
        }

        public byte[] DefaultGateway
        {
            get
            {
                return this.gateway;
            }
            set
            {
                this.gateway = value;
                base.NotifyPropertyChanged("DefaultGateway");
            }
        }

        public bool ChangeSystemSettings
        {
            get
            {
                return this.xChangeSystemSettings;
            }
            set
            {
                this.xChangeSystemSettings = value;
                base.NotifyPropertyChanged("ChangeSystemSettings");
            }
        }

        public bool SystemSettingsAvailable
        {
            get
            {
                return this.xSystemSettingsAvailable;
            }
        }

        public string InterfaceNameR
        {
            get
            {
                return this._interfaceNameR;
            }
            set
            {
                this._interfaceNameR = value;
                base.NotifyPropertyChanged("InterfaceNameR");
            }
        }

        public byte[] IPAddressR
        {
            get
            {
                return this.ipAddressR;
            }
            set
            {
                this.ipAddressR = value;
                base.NotifyPropertyChanged("IPAddressR");
            }
        }

        public byte[] SubnetMaskR
        {
            get
            {
                return this.subnetMaskR;
            }
            set
            {
                this.subnetMaskR = value;
                base.NotifyPropertyChanged("SubnetMaskR");
            }
        }

        public byte[] DefaultGatewayR
        {
            get
            {
                return this.gatewayR;
            }
            set
            {
                this.gatewayR = value;
                base.NotifyPropertyChanged("DefaultGatewayR");
            }
        }

        /// <summary>
        /// True only when _sReadOnlyNIC is non-empty and exactly equal to InterfaceName, using a
        /// case-sensitive ordinal comparison. For example, "eth0" against "eth0" gives true, while
        /// "" against "" gives false. When _sReadOnlyNIC is null, the value cached by the previous
        /// read is returned unchanged.
        /// </summary>
        public bool ReadOnlyNIC
        {
            get
            {
                if (_sReadOnlyNIC != null)
                {
                    if (_sReadOnlyNIC.Equals(InterfaceName) && !_sReadOnlyNIC.Equals(string.Empty))
                    {
                        _bReadOnlyNIC = true;
                    }
                    else
                    {
                        _bReadOnlyNIC = false;
                    }

                }
                return _bReadOnlyNIC;
            }
        }
        #endregion

        public override void LoadData(IConnector con)
        {

            ParameterSetAdapter parameterSet = new ParameterSetAdapter(con.HostParameterSet as IParameterSet2);

            StringParameter interf = parameterSet.ReadString((long)ParamIDs.InterfaceName);

            // Parameter 12 takes precedence. The ParamIDs.InterfaceName value is used only when
            // parameter 12 doesn't exist, and SaveData writes the same name to both.
            StringParameter ifName = parameterSet.ReadString(12);
            this.InterfaceName = ifName.Exists == true ? ifName.StringValue : interf.StringValue;

            this.IPAddress = parameterSet.ReadArray<byte>((long)ParamIDs.IpAddress);
            this.SubnetMask = parameterSet.ReadArray<byte>((long)ParamIDs.SubnetMask);
            this.DefaultGateway = parameterSet.ReadArray<byte>((long)ParamIDs.Gateway);

            // read only nic
            _sReadOnlyNIC = parameterSet.ReadString(10000003);

            BoolParameter change = parameterSet.ReadBool(13);
            // System settings become changeable only when parameter 13 exists, its access right is
            // ReadWrite, and the selected interface isn't the read-only NIC. In every other case
            // both flags are forced to false.
            if (change.Exists && parameterSet.GetAccessRight(13, false) == AccessRight.ReadWrite)
            {
                // system settings are available!
                if (ReadOnlyNIC == false)
                {
                    // The flag goes through the property, so it raises a change notification, but
                    // xSystemSettingsAvailable is set on the field and raises none.
                    this.ChangeSystemSettings = change.BooleanValue;
                    this.xSystemSettingsAvailable = true;
                }
                else
                {
                    // Setting the fields directly here means no change notification fires, even if
                    // ChangeSystemSettings was true before.
                    this.xChangeSystemSettings = false;
                    this.xSystemSettingsAvailable = false;
                }
            }
            else
            {
                this.xChangeSystemSettings = false;
                this.xSystemSettingsAvailable = false;
            }

            this.InterfaceNameR = parameterSet.ReadString(200);
            this.IPAddressR = parameterSet.ReadArray<byte>(201);
            this.SubnetMaskR = parameterSet.ReadArray<byte>(202);
            this.DefaultGatewayR = parameterSet.ReadArray<byte>(203);
        }

        public override void SaveData(IConnector con)
        {
            ParameterSetAdapter parameterSet = new ParameterSetAdapter(con.HostParameterSet as IParameterSet2);

            parameterSet.Write((long)ParamIDs.InterfaceName, this.InterfaceName);

            // Adds parameter 12 as a read-write WSTRING so the following write has a target on
            // connectors that lack it.
            if (!con.HostParameterSet.Contains(12))
            {
                con.HostParameterSet.AddParameter(12, "NetworkInterfaceName", AccessRight.ReadWrite, AccessRight.ReadWrite, ChannelType.None, "std:WSTRING");
            }
            parameterSet.Write(12, this.InterfaceName);

            // The MAC is stored as text made by FormatUtil.CreateIECArrayHex rather than as a byte
            // array.
            parameterSet.Write(9, FormatUtil.CreateIECArrayHex(this.MAC));

            // A null array is skipped, so the value already stored for that parameter is left as
            // it was.
            if (this.IPAddress != null)
            {
                parameterSet.Write((long)ParamIDs.IpAddress, this.IPAddress);
            }

            if (this.SubnetMask != null)
            {
                parameterSet.Write((long)ParamIDs.SubnetMask, this.SubnetMask);
            }

            if (this.DefaultGateway != null)
            {
                parameterSet.Write((long)ParamIDs.Gateway, this.DefaultGateway);
            }

            // This is written whether or not system settings were available, and LoadData forces
            // the flag to false in that case.
            parameterSet.Write(13, this.ChangeSystemSettings);

            // Unlike the R arrays below, the name is written even when it is null.
            parameterSet.Write(200, this.InterfaceNameR);

            if (this.IPAddressR != null)
            {
                parameterSet.Write(201, this.IPAddressR);
            }

            if (this.SubnetMaskR != null)
            {
                parameterSet.Write(202, this.SubnetMaskR);
            }

            if (this.DefaultGatewayR != null)
            {
                parameterSet.Write(203, this.DefaultGatewayR);
            }
        }
    }
}
