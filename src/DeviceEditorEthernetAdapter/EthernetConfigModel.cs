/*
 * View model for the offline Ethernet settings of a connector. LoadData reads the host parameter
 * set through a ParameterSetAdapter into bindable properties, each of which raises a change
 * notification. SaveData writes the same values back. Maximum name lengths are derived from the
 * parameter sizes during loading. The Ethernet protocol is saved only if it existed at the last
 * load.
 */
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter
{
	public class EthernetConfigModel : AbstractViewModel, IPAddressConfig
	{
		/// <summary>
		/// Defaults shown until LoadData replaces them with values from the parameter set.
		/// </summary>
		byte[] ipAddress = { 192, 168, 0, 1 };
		string deviceName;
		byte ipConfigMode;
		byte[] subnetMask = { 0, 0, 0, 0 };
		byte[] gateway = { 0, 0, 0, 0 };
		byte _TransferRate;
		bool webServer;
		string interfaceName = string.Empty;
		string _ReadOnlyNIC = string.Empty;
		byte _EtherNetProtocol;
		bool _bEthernetProtocolVisible;
		/// <summary>
		/// Both limits stay at 16 unless LoadData finds the matching parameter.
		/// </summary>
		uint _maxDeviceNameLength = 16;
		uint _maxInterfaceNameLength = 16;
		#region PropertyChanged

		public string DeviceName
		{
			get { return deviceName; }
			set
			{
				deviceName = value;
				NotifyPropertyChanged("DeviceName");
			}
		}

		public byte IPConfigMode
		{
			get { return ipConfigMode; }
			set
			{
				ipConfigMode = value;
				NotifyPropertyChanged("IPConfigMode");
			}
		}

		public byte[] IpAddress
		{
			get { return ipAddress; }
			set
			{
				ipAddress = value;
				NotifyPropertyChanged("IpAddress");
			}
		}

		public byte[] SubnetMask
		{
			get { return subnetMask; }
			set
			{
				subnetMask = value;
				NotifyPropertyChanged("SubnetMask");
			}
		}

		public byte[] Gateway
		{
			get { return gateway; }
			set
			{
				gateway = value;
				NotifyPropertyChanged("Gateway");
			}
		}

		public byte TransferRate
		{
			get { return _TransferRate; }
			set
			{
				_TransferRate = value;
				NotifyPropertyChanged("TransferRate");
			}
		}

		public bool WebServer
		{
			get { return webServer; }
			set
			{
				webServer = value;
				NotifyPropertyChanged("WebServer");
			}
		}

		public string InterfaceName
		{
			get { return interfaceName; }
			set
			{
				interfaceName = value;
				NotifyPropertyChanged("InterfaceName");
			}
		}
		public byte EtherNetProtocol
		{
			get { return  _EtherNetProtocol; }
			set
			{
				 _EtherNetProtocol = value;
				NotifyPropertyChanged("EtherNetProtocol");
			}
		}

		public bool EthernetProtocolVisible
		{
			get { return _bEthernetProtocolVisible; }
			// Only LoadData sets this flag, from whether the protocol parameter exists.
			private set
			{
				_bEthernetProtocolVisible = value;
				NotifyPropertyChanged("EthernetProtocolVisible");
			}
		}

		public string ReadOnlyNIC
		{
			get { return _ReadOnlyNIC; }
			set { _ReadOnlyNIC = value; NotifyPropertyChanged("ReadOnlyNIC"); }
		}

		/// <summary>
		/// Read-only limits, updated only in LoadData.
		/// </summary>
		public uint MaxDeviceNameLength { get { return _maxDeviceNameLength; } }
		public uint MaxInterfaceNameLength { get { return _maxInterfaceNameLength; } }
		#endregion
		#region ViewModel members

		/// <summary>
		/// DataContext-Objekt wird mit Properties von connector Device befüllt
		/// </summary>
		public override void LoadData(IConnector con)
		{
			ParameterSetAdapter psetAd = new ParameterSetAdapter( con.HostParameterSet as IParameterSet2);
			StringParameter parDeviceName = psetAd.ReadString((long)ParamIDs.DeviceName);
			if (parDeviceName.Exists)
			{
				// Example: a bit size of 256 is 32 bytes, masked to at most 16 bits and reduced by
				// one, which gives 31 characters.
				_maxDeviceNameLength = ((uint)((parDeviceName.Parameter.GetBitSize() / 8) & 0xffff)) - 1;
			}
			// Assigns the StringParameter to a string property, so it relies on that type
			// converting to string.
			DeviceName = parDeviceName;
			StringParameter parInterfaceName = psetAd.ReadString((long)ParamIDs.InterfaceName);
			if (parInterfaceName.Exists)
			{
				_maxInterfaceNameLength = (uint)((parInterfaceName.Parameter.GetBitSize() / 8 & 0xffff)) - 1;
			}
			InterfaceName = parInterfaceName;
			Gateway = psetAd.ReadArray<byte>((long)ParamIDs.Gateway);
			IpAddress = psetAd.ReadArray<byte>((long)ParamIDs.IpAddress);
			IPConfigMode = psetAd.ReadNumber<byte>((long)ParamIDs.IpConfigMode);
			SubnetMask = psetAd.ReadArray<byte>((long)ParamIDs.SubnetMask);
			TransferRate = psetAd.ReadNumber<byte>((long)ParamIDs.TransferRate);
			WebServer = psetAd.ReadBool((long)ParamIDs.WebServer);
			// The same parameter is read twice: once to decide visibility and once for its value.
			EthernetProtocolVisible = psetAd.ReadNumber<byte>((long)ParamIDs.EthernetProtocol).Exists;
			EtherNetProtocol = psetAd.ReadNumber<byte>((long)ParamIDs.EthernetProtocol).NumericValue;
			// Read for display only; SaveData does not write this value back.
			ReadOnlyNIC = psetAd.ReadString(10000003L);
		}

		/// <summary>
		/// Writes every loaded value except ReadOnlyNIC. The protocol write depends on
		/// EthernetProtocolVisible from the last LoadData, so LoadData has to run first for the
		/// protocol to be saved.
		/// </summary>
		public override void SaveData(IConnector con)
		{
			ParameterSetAdapter psetAd = new ParameterSetAdapter(con.HostParameterSet as IParameterSet2);

			psetAd.Write((long)ParamIDs.DeviceName, DeviceName);
			psetAd.Write((long)ParamIDs.Gateway, Gateway);
			psetAd.Write((long)ParamIDs.IpAddress, IpAddress);
			psetAd.Write((long)ParamIDs.IpConfigMode, IPConfigMode);
			psetAd.Write((long)ParamIDs.InterfaceName, InterfaceName);
			psetAd.Write((long)ParamIDs.SubnetMask, SubnetMask);
			psetAd.Write((long)ParamIDs.TransferRate, TransferRate);
			psetAd.Write((long)ParamIDs.WebServer, WebServer);
			if (EthernetProtocolVisible)
				psetAd.Write((long)ParamIDs.EthernetProtocol, EtherNetProtocol);
		}

		#endregion

	}
}
