// Stand-in for the ElreVia host: the core types that the plug-in uses, with only the members it calls.
using System;
using System.Windows.Forms;

namespace PELTELOR.ElreVia.Core
{
	public enum PromptChoice { YesNo }

	public enum PromptResult { Yes, No }

	public interface IMessageServiceWithKeys
	{
		void Error(string message, string key, params object[] args);
		void Information(string message, string key, params object[] args);
		PromptResult Prompt(string message, PromptChoice choice, PromptResult defaultResult, string key, params object[] args);
	}

	public interface IEngine3 { }

	public interface IWinFormWrapperProxy
	{
		Form Form { get; }
	}
}

namespace PELTELOR.ElreVia.Core.Components
{
	[AttributeUsage(AttributeTargets.Class)]
	public class TypeGuidAttribute : Attribute
	{
		public TypeGuidAttribute(string guid) { }
	}

	public interface ISystemInstanceRequiresInitialization
	{
		void OnAllSystemInstancesAvailable();
	}
}

namespace PELTELOR.ElreVia.Core.OnlineHelp
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class AssociatedOnlineHelpTopicAttribute : Attribute
	{
		public AssociatedOnlineHelpTopicAttribute(string topic) { }
	}
}

namespace PELTELOR.ElreVia.Core.LanguageModel
{
	public interface ILanguageModelManager { }
}

namespace PELTELOR.ElreVia.Core.Logging
{
	public interface ILoggerEntries
	{
		uint CmpID { get; }
		uint ErrorID { get; }
	}
}

namespace PELTELOR.ElreVia.Core.Objects
{
	public interface IObject
	{
		IMetaObject MetaObject { get; }
	}

	public interface IMetaObjectStub
	{
		int ProjectHandle { get; }
		Guid ObjectGuid { get; }
		Guid ParentObjectGuid { get; }
		Guid[] SubObjectGuids { get; }
		Type ObjectType { get; }
	}

	public interface IMetaObject : IMetaObjectStub
	{
		IObject Object { get; }
	}

	public interface IObjectManager
	{
		IMetaObjectStub GetMetaObjectStub(int projectHandle, Guid objectGuid);
		IMetaObject GetObjectToRead(int projectHandle, Guid objectGuid);
	}

	public class ObjectEventArgs : EventArgs
	{
		public ObjectEventArgs(int projectHandle, Guid objectGuid) { ProjectHandle = projectHandle; ObjectGuid = objectGuid; }
		public int ProjectHandle { get; }
		public Guid ObjectGuid { get; }
	}
}

namespace PELTELOR.ElreVia.Redundancy
{
	public interface IRedundancyObject
	{
		Guid DeviceObjectGuid { get; }
	}
}
