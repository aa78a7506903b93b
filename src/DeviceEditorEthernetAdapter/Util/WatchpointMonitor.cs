using System;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	/// <summary>
	/// Raises StartMonitoring when the PLC above an object goes online (at Start too, when it is
	/// online already) and StopMonitoring when it goes offline or the monitor stops.
	/// </summary>
	internal class WatchpointMonitor
	{
		private Guid _plcGuid;
		private bool _monitoring;

		public event EventHandler StartMonitoring;
		public event EventHandler StopMonitoring;

		public WatchpointMonitor(int projectHandle, Guid objectGuid)
		{
			IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);
			while (stub.ParentObjectGuid != Guid.Empty)
				stub = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, stub.ParentObjectGuid);
			_plcGuid = stub.ObjectGuid;
		}

		public void Start()
		{
			APEnvironment.OnlineMgr.OnlineStateChanged += OnOnlineStateChanged;
			Update(APEnvironment.OnlineMgr.IsLoggedIn(_plcGuid));
		}

		public void Stop()
		{
			APEnvironment.OnlineMgr.OnlineStateChanged -= OnOnlineStateChanged;
			Update(false);
		}

		private void OnOnlineStateChanged(object sender, Guid plcGuid)
		{
			if (plcGuid == _plcGuid)
				Update(APEnvironment.OnlineMgr.IsLoggedIn(_plcGuid));
		}

		private void Update(bool online)
		{
			if (online == _monitoring)
				return;
			_monitoring = online;
			EventHandler handler = online ? StartMonitoring : StopMonitoring;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
