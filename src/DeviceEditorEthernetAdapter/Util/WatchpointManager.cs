using System;
using System.Collections.Generic;
using PELTELOR.ElreVia.DeviceObject;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	/// <summary>
	/// Watches device parameters on the online PLC; each callback gets the live value as IEC
	/// literal text, which GetValue and GetArray read.
	/// </summary>
	internal class WatchpointManager
	{
		private List<object> _watches = new List<object>();

		public void CreateWatchpoint(IParameter parameter, Action<string> callback)
		{
			_watches.Add(APEnvironment.OnlineMgr.CreateWatch(parameter, callback));
		}

		public T GetValue<T>(string varRef)
		{
			return ParamUtil.ParseValue<T>(varRef);
		}

		public T[] GetArray<T>(string varRef)
		{
			return ParamUtil.ParseArray<T>(varRef);
		}

		public void RemoveWatchpoints()
		{
			foreach (object watch in _watches)
				APEnvironment.OnlineMgr.RemoveWatch(watch);
			_watches.Clear();
		}
	}
}
