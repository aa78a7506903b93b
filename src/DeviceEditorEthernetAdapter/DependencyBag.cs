/*
 * Container that asks the component model to fill its properties with services during
 * construction. It holds shared single-instance providers for online utility, online manager,
 * object manager, language model, message service and engine. It also holds a frame form proxy and
 * a non-shared network adapter factory provider. InjectionComplete does nothing, so no work
 * follows injection.
 */
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.ComponentModel;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.Core.LanguageModel;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.Core.Online;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter
{
	internal class DependencyBag : IDependencyInjectable
	{
		public DependencyBag()
		{
			// Injection runs inside the constructor and uses the runtime type. The properties are
			// therefore already set when the caller receives the instance.
			PELTELOR.ElreVia.Core.ComponentModel.ComponentModel.Singleton.InjectDependencies(this, this.GetType());
		}

		#region IDependencyInjectable Members

		public void InjectionComplete()
		{
			
		}

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IOnlineUtility> OnlineUtilitySystemInstanceProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IOnlineManager5> OnlineMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IObjectManager> ObjectMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<ILanguageModelManager> LanguageModelMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IMessageServiceWithKeys> MessageServiceProvider { get; private set; }

		[InjectFrameForm]
		public IWinFormWrapperProxy FrameFormProxy { get; private set; }

		/// <summary>
		/// The only provider here that is not requested as shared.
		/// </summary>
		[InjectSingleInstance]
		public ISingleInstanceProvider<INetworkAdapterFactory> NetworkAdapterFactoryProvider { get; private set; }

		[InjectSingleInstance(Shared=true)]
		public ISharedSingleInstanceProvider<IEngine3> EngineProvider { get; private set; }

		#endregion
	}
}
