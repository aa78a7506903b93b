// Stand-in for the ElreVia host: the online interfaces, with only the members the plug-in calls.
using System;
using PELTELOR.ElreVia.DeviceObject;

namespace PELTELOR.ElreVia.Core.Online
{
	public interface IOnlineUtility
	{
		bool TryGetServiceErrorString(ushort errorCode, out string text);
	}

	/// <summary>A PLC's online device: answers binary service requests.</summary>
	public interface IOnlineDevice
	{
		void Connect();
		void Disconnect();
		byte[] ExecuteService(ushort serviceGroup, ushort service, byte[] request, out ushort errorCode);
	}

	public interface IOnlineManager5
	{
		/// <summary>Raised with the PLC's object guid after a login or logout.</summary>
		event EventHandler<Guid> OnlineStateChanged;
		bool IsLoggedIn(Guid plcGuid);
		/// <summary>Reports the live value (IEC literal text) of a device parameter while its PLC is online.</summary>
		object CreateWatch(IParameter parameter, Action<string> valueChanged);
		void RemoveWatch(object watch);
		IOnlineDevice GetOnlineDevice(Guid plcGuid);
	}
}
