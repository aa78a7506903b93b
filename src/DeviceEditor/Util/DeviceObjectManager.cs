/*
 * Lets subclasses register their object event handlers only once all system instances are
 * available. It also offers a static helper that resolves an object event to the device object it
 * refers to.
 */
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter;

namespace PELTELOR.ElreVia.DeviceEditor.Util
{

	public abstract class DeviceObjectManager : ISystemInstanceRequiresInitialization
	{
		protected abstract void RegisterObjectEvents();

		#region ISystemInstanceRequiresInitialization Members

		public void OnAllSystemInstancesAvailable()
		{
			RegisterObjectEvents();
		}

		#endregion
		#region helper functions
		public static IDeviceObject GetDevice(ObjectEventArgs e)
		{
			IMetaObjectStub metaObject = APEnvironment.ObjectMgr.GetMetaObjectStub(e.ProjectHandle, e.ObjectGuid);
			// The type is checked on the stub first, so the full object is loaded for reading only
			// when it is a device. Any other object yields null.
			if (typeof(IDeviceObject).IsAssignableFrom(metaObject.ObjectType))
			{
				IMetaObject metaObj = APEnvironment.ObjectMgr.GetObjectToRead(e.ProjectHandle, e.ObjectGuid);
				if ((metaObj != null) && (typeof(IDeviceObject).IsAssignableFrom(metaObj.Object.GetType())))
						return metaObj.Object as IDeviceObject;
			}
			return null;
		}
		#endregion
	}
}
