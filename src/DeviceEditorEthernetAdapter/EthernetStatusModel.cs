/*
 * View model for the online status of an Ethernet connector. It carries the network settings plus
 * network status, module status and MAC. LoadData and SaveData are empty. Values arrive through
 * watchpoints created from the host parameter set, whose callbacks assign the properties and raise
 * change notifications. CreateWatchpoints starts the updates and RemoveWatchpoints clears them
 * through the one shared WatchpointManager.
 */
using System;
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.Core.Online;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter
{
	internal class EthernetStatusModel : AbstractViewModel, IPAddressConfig
	{
		/// <summary>
		/// Defaults shown until the first watchpoint callback arrives. _MAC stays null until then.
		/// </summary>
		byte[] ipAddress = { 192, 168, 0, 1 };
		string deviceName;
		byte ipConfigMode;
		byte[] subnetMask = { 0, 0, 0, 0 };
		byte[] gateway = { 0, 0, 0, 0 };
		byte _TransferRate;
		bool webServer;
		string interfaceName = string.Empty;
		byte _NetworkStatus;
		byte _ModuleStatus;
		byte[] _MAC;
		byte _EtherNetProtocol;
		bool _bEthernetProtocolVisible;
		/// <summary>
		/// Holds every watchpoint this model creates, so RemoveWatchpoints clears them all at once.
		/// </summary>
		WatchpointManager wm = new WatchpointManager();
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

		public byte NetworkStatus
		{
			get { return _NetworkStatus; }
			set
			{
				_NetworkStatus = value;
				NotifyPropertyChanged("NetworkStatus");
			}
		}

		public byte ModuleStatus
		{
			get { return _ModuleStatus; }
			set
			{
				_ModuleStatus = value;
				NotifyPropertyChanged("ModuleStatus");
			}
		}

		public byte[] MAC
		{
			get { return _MAC; }
			set
			{
				_MAC = value;
				NotifyPropertyChanged("MAC");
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
			get { return _EtherNetProtocol; }
			set
			{
				_EtherNetProtocol = value;
				NotifyPropertyChanged("EtherNetProtocol");
			}
		}

		public bool EthernetProtocolVisible
		{
			get { return _bEthernetProtocolVisible; }
			private set
			{
				_bEthernetProtocolVisible = value;
				NotifyPropertyChanged("EthernetProtocolVisible");
			}
		}
		#endregion

		#region ViewModel members



		/// <summary>
		/// Empty, because all values come from the watchpoints instead.
		/// </summary>
		public override void LoadData(IConnector con)
		{
		}

		public override void SaveData(IConnector con)
		{
		}
		#endregion

		#region watchpoints
		/// <summary>
		/// Each watchpoint pairs an online parameter with a callback that reads the value as the
		/// property's type and assigns it. Setting the property raises the notification.
		/// </summary>
		internal void CreateWatchpoints(IConnector con)
		{
			IParameterSet ps = con.HostParameterSet;
			wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.DeviceName), (varRef) => { DeviceName = wm.GetValue<string>(varRef); });
			wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.Gateway), (varRef) => { Gateway = wm.GetArray<byte>(varRef); });
			wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.InterfaceName), (varRef) => { InterfaceName = wm.GetValue<string>(varRef); });
			wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.IpAddress), (varRef) => { IpAddress = wm.GetArray<byte>(varRef); });
			wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.IpConfigMode), (varRef) => { IPConfigMode = wm.GetValue<byte>(varRef); });
			wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.MAC), (varRef) => { MAC = wm.GetArray<byte>(varRef); });
			wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.SubnetMask), (varRef) => { SubnetMask = wm.GetArray<byte>(varRef); });
			wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.WebServer), (varRef) => { WebServer = wm.GetValue<bool>(varRef); });
			wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.ModuleStatus), (varRef) => { ModuleStatus = wm.GetValue<byte>(varRef); });
			wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.NetworkStatus), (varRef) => { NetworkStatus = wm.GetValue<byte>(varRef); });
			wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.TransferRate), (varRef) => { TransferRate = wm.GetValue<byte>(varRef); });
			// The Ethernet protocol is the only parameter checked for existence. The result sets
			// the visibility flag and decides whether its watchpoint is created.
			EthernetProtocolVisible = ps.GetParameter((long)OnlineParamIDs.EthernetProtocol) != null;
			if (EthernetProtocolVisible)
			{
				wm.CreateWatchpoint(ps.GetParameter((long)OnlineParamIDs.EthernetProtocol), (varRef) => { EtherNetProtocol = wm.GetValue<byte>(varRef); });
			}
		}

		/// <summary>
		/// Removes every watchpoint held by the shared manager.
		/// </summary>
		internal void RemoveWatchpoints()
		{
			wm.RemoveWatchpoints();

		}
		#endregion
	}
}
