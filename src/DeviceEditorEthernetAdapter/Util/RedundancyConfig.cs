/*
 * Finds the redundancy object for a device by climbing from its object to the root of the project
 * tree, then searching that whole tree depth first for an object whose type implements
 * IRedundancyObject. Every stub comes from the object manager with the same project handle.
 */
using System;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.Redundancy;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	/// <summary>
	/// Finds the redundancy object in the project tree of the PLC above a device.
	/// </summary>
	internal static class RedundancyConfig
	{
		public static bool CheckRedundanyConfig(int projectHandle, Guid objectGuid)
		{
			return GetRedundancyObject(projectHandle, objectGuid) != null;
		}

		public static IRedundancyObject GetRedundancyObject(int projectHandle, Guid objectGuid)
		{
			IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);
			// A parent guid of Guid.Empty marks the top object.
			while (stub.ParentObjectGuid != Guid.Empty)
				stub = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, stub.ParentObjectGuid);
			return Find(projectHandle, stub);
		}

		private static IRedundancyObject Find(int projectHandle, IMetaObjectStub stub)
		{
			// A matching object's subobjects are not searched; the first match in depth-first
			// order wins.
			if (typeof(IRedundancyObject).IsAssignableFrom(stub.ObjectType))
				return APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, stub.ObjectGuid).Object as IRedundancyObject;
			foreach (Guid subGuid in stub.SubObjectGuids)
			{
				IRedundancyObject found = Find(projectHandle, APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, subGuid));
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
