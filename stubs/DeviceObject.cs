// Stand-in for the ElreVia host: device, connector and parameter types, with only the members the plug-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.DeviceObject
{
	[Flags]
	public enum AccessRight { None = 0, Read = 1, Write = 2, ReadWrite = 3 }

	public enum ChannelType { None, Input, Output }

	public interface IDataElement
	{
		/// <summary>The value as IEC literal text: TRUE, 16#05, 'text', [1, 2].</summary>
		string Value { get; set; }
		/// <summary>The data type, such as std:STRING(16) or ARRAY [0..3] OF BYTE.</summary>
		string BaseType { get; }
		/// <summary>Value literal and visible name of each enumeration value; empty for other types.</summary>
		KeyValuePair<string, string>[] EnumerationValues { get; }
	}

	public interface IParameter : IDataElement
	{
		long Id { get; }
		IParameterSection Section { get; }
		AccessRight GetAccessRight(bool online);
		long GetBitSize();
	}

	public interface IParameterSection
	{
		string Name { get; }
	}

	public interface IStringRef { }

	public interface IStringTable
	{
		IStringRef CreateStringRef(string nameSpace, string identifier, string defaultText);
	}

	public interface IParameterSet : IEnumerable
	{
		IParameter GetParameter(long id);
		bool Contains(long id);
		IParameter AddParameter(long id, string name, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string type);
	}

	public interface IParameterSet2 : IParameterSet
	{
		IStringTable StringTable { get; }
		IParameterSection[] GetTopLevelSections();
		IParameterSection AddParameterSection(IStringRef name, IStringRef description, int position);
		IParameter AddParameter(long id, IStringRef name, IStringRef unit, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string type, IParameterSection section);
		void RemoveParameter(long id);
	}

	public interface IDeviceObject : IObject { }

	public interface IConnector
	{
		int ModuleType { get; }
		IParameterSet HostParameterSet { get; }
		IDeviceObject GetDeviceObject();
	}

	public interface IConnector3 : IConnector
	{
		/// <summary>The PLC that hosts the connector's device.</summary>
		IDeviceObject GetHost();
	}

	public interface IConnector6 : IConnector3
	{
		string[] AllowedPages { get; }
	}

	public interface IIoProvider
	{
		void GetModuleAddress(out uint interfaceId, out uint instanceId);
	}

	public class ParameterChangedEventArgs : EventArgs
	{
		public ParameterChangedEventArgs(IParameter parameter) { Parameter = parameter; }
		public IParameter Parameter { get; }
	}
}
