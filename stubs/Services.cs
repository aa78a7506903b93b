// Stand-in for the ElreVia host: the editor frame, message service, online manager (login and
// logout per PLC, watches on live values, the PLC's online device) and online utility, and Host,
// which registers them in the component model.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.ComponentModel;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.Core.Online;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceObject;

namespace PELTELOR.ElreVia.StandIn
{
	public static class Host
	{
		/// <summary>Loads a device description and registers the stand-in services for it.</summary>
		public static Project Start(string descriptionPath, Form frameForm)
		{
			Project project = Project.Load(descriptionPath);
			ComponentModel model = ComponentModel.Singleton;
			model.Register<IObjectManager>(project);
			model.Register<IOnlineManager5>(new OnlineManager(project));
			model.Register<IOnlineUtility>(new OnlineUtility());
			model.Register<IMessageServiceWithKeys>(new MessageService());
			model.FrameForm = frameForm;
			return project;
		}
	}

	public class ConnectorEditorFrame : IConnectorEditorFrame
	{
		readonly DeviceObject _device;

		public ConnectorEditorFrame(DeviceObject device)
		{
			_device = device;
			foreach (Connector connector in device.Connectors)
				connector.Parameters.Changed += (sender, e) => ParameterChanged?.Invoke(this, e);
		}

		public event EventHandler<ParameterChangedEventArgs> ParameterChanged;
		public IConnector GetConnector(int connectorId, bool toModify) { return _device.Connectors.FirstOrDefault(c => c.Id == connectorId); }
		public IDeviceObject GetAssociatedDeviceObject(bool toModify) { return _device; }
	}

	public class MessageService : IMessageServiceWithKeys
	{
		public void Error(string message, string key, params object[] args)
		{
			MessageBox.Show(ComponentModel.Singleton.FrameForm, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public void Information(string message, string key, params object[] args)
		{
			MessageBox.Show(ComponentModel.Singleton.FrameForm, message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public PromptResult Prompt(string message, PromptChoice choice, PromptResult defaultResult, string key, params object[] args)
		{
			DialogResult result = MessageBox.Show(ComponentModel.Singleton.FrameForm, message, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				defaultResult == PromptResult.No ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1);
			return result == DialogResult.Yes ? PromptResult.Yes : PromptResult.No;
		}
	}

	public class OnlineUtility : IOnlineUtility
	{
		public const ushort ServiceGroupNotSupported = 769;
		public const ushort ServiceNotSupported = 770;

		static readonly Dictionary<ushort, string> Texts = new Dictionary<ushort, string>
		{
			{ ServiceGroupNotSupported, "The device offers no network adapter service." },
			{ ServiceNotSupported, "The device does not know this service." },
		};

		public bool TryGetServiceErrorString(ushort errorCode, out string text) { return Texts.TryGetValue(errorCode, out text); }
	}

	public class OnlineManager : IOnlineManager5
	{
		readonly Project _project;
		readonly HashSet<Guid> _loggedIn = new HashSet<Guid>();
		readonly List<Tuple<Parameter, Action<string>>> _watches = new List<Tuple<Parameter, Action<string>>>();

		public OnlineManager(Project project)
		{
			_project = project;
			foreach (Connector connector in project.Devices.SelectMany(d => d.Connectors))
				connector.Parameters.OnlineChanged += (sender, e) => Report(w => w.Item1 == e.Parameter);
		}

		public event EventHandler<Guid> OnlineStateChanged;
		public bool IsLoggedIn(Guid plcGuid) { return _loggedIn.Contains(plcGuid); }
		public int WatchCount { get { return _watches.Count; } }

		public void Login(DeviceObject plc)
		{
			_loggedIn.Add(plc.MetaObject.ObjectGuid);
			OnlineStateChanged?.Invoke(this, plc.MetaObject.ObjectGuid);
		}

		public void Logout(DeviceObject plc)
		{
			_loggedIn.Remove(plc.MetaObject.ObjectGuid);
			OnlineStateChanged?.Invoke(this, plc.MetaObject.ObjectGuid);
		}

		DeviceObject PlcOf(Parameter parameter)
		{
			return _project.Devices.SelectMany(d => d.Connectors).First(c => c.Parameters == parameter.Owner).Device.Plc;
		}

		void Report(Func<Tuple<Parameter, Action<string>>, bool> which)
		{
			foreach (var watch in _watches.Where(which).ToList())
				if (IsLoggedIn(PlcOf(watch.Item1).MetaObject.ObjectGuid))
					watch.Item2(watch.Item1.OnlineValue);
		}

		public object CreateWatch(IParameter parameter, Action<string> valueChanged)
		{
			var watch = Tuple.Create((Parameter)parameter, valueChanged);
			_watches.Add(watch);
			Report(w => w == watch);
			return watch;
		}

		public void RemoveWatch(object watch) { _watches.Remove((Tuple<Parameter, Action<string>>)watch); }

		public IOnlineDevice GetOnlineDevice(Guid plcGuid)
		{
			return new OnlineDevice((DeviceObject)_project.GetObjectToRead(_project.Handle, plcGuid).Object);
		}
	}

	/// <summary>
	/// Answers the adapter queries from this machine's network interfaces. Request: the most
	/// adapters wanted (ushort). Reply: a count (ushort), then per adapter its name, type (ushort),
	/// flags (uint), MAC (6 bytes), IP, mask and gateway (4 bytes each); the legacy reply holds
	/// name, MAC, IP and mask only.
	/// </summary>
	public class OnlineDevice : IOnlineDevice
	{
		public const ushort ServiceGroup = 0x16, GetAdapterInfo = 1, GetLegacyAdapterInfo = 2;
		readonly DeviceObject _plc;
		bool _connected;

		public OnlineDevice(DeviceObject plc) { _plc = plc; }
		public void Connect() { _connected = true; }
		public void Disconnect() { _connected = false; }

		public byte[] ExecuteService(ushort serviceGroup, ushort service, byte[] request, out ushort errorCode)
		{
			if (!_connected)
				throw new InvalidOperationException("The online device is not connected.");
			errorCode = 0;
			bool legacy = service == GetLegacyAdapterInfo;
			if (_plc.AdapterService == "none" || serviceGroup != ServiceGroup)
				errorCode = _plc.ServiceError;
			else if ((!legacy && service != GetAdapterInfo) || (!legacy && _plc.AdapterService == "legacy"))
				errorCode = OnlineUtility.ServiceNotSupported;
			if (errorCode != 0)
				return new byte[0];

			int max = new BinaryReader(new MemoryStream(request)).ReadUInt16();
			NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces().Take(max).ToArray();
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			writer.Write((ushort)nics.Length);
			foreach (NetworkInterface nic in nics)
			{
				IPInterfaceProperties props = nic.GetIPProperties();
				UnicastIPAddressInformation address = props.UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
				GatewayIPAddressInformation gateway = props.GatewayAddresses.FirstOrDefault(g => g.Address.AddressFamily == AddressFamily.InterNetwork);
				writer.Write(nic.Name);
				if (!legacy)
				{
					writer.Write(TypeOf(nic.NetworkInterfaceType));
					writer.Write(nic.OperationalStatus == OperationalStatus.Up ? 0u : 1u);
				}
				byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
				writer.Write(mac.Concat(new byte[6]).Take(6).ToArray());
				writer.Write(address != null ? address.Address.GetAddressBytes() : new byte[4]);
				writer.Write(address != null && address.IPv4Mask != null ? address.IPv4Mask.GetAddressBytes() : new byte[4]);
				if (!legacy)
					writer.Write(gateway != null ? gateway.Address.GetAddressBytes() : new byte[4]);
			}
			return stream.ToArray();
		}

		static ushort TypeOf(NetworkInterfaceType type)
		{
			switch (type)
			{
				case NetworkInterfaceType.Loopback: return 2;
				case NetworkInterfaceType.Ppp: return 3;
				case NetworkInterfaceType.Wireless80211: return 4;
				default: return 1;
			}
		}
	}
}
