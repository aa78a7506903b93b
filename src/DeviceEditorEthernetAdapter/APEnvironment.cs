using System.Windows.Forms;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.Core.Online;
using PELTELOR.ElreVia.DeviceEditor;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter
{
	/// <summary>
	/// The environment services of the plug-in, taken from one DependencyBag made on first use.
	/// </summary>
	internal static class APEnvironment
	{
		private static DependencyBag _bag;

		private static DependencyBag Bag
		{
			get { return _bag ?? (_bag = new DependencyBag()); }
		}

		public static IObjectManager ObjectMgr
		{
			get { return Bag.ObjectMgrProvider.Value; }
		}

		public static IOnlineManager5 OnlineMgr
		{
			get { return Bag.OnlineMgrProvider.Value; }
		}

		public static IOnlineUtility OnlineUtilitySystemInstance
		{
			get { return Bag.OnlineUtilitySystemInstanceProvider.Value; }
		}

		public static IMessageServiceWithKeys MessageService
		{
			get { return Bag.MessageServiceProvider.Value; }
		}

		/// <summary>
		/// The main frame form, the owner of dialogs.
		/// </summary>
		public static Form FrameForm
		{
			get { return Bag.FrameFormProxy.Form; }
		}

		public static INetworkAdapterFactory CreateNetworkAdapterFactory()
		{
			return Bag.NetworkAdapterFactoryProvider.Create();
		}
	}
}
