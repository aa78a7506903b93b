// Stand-in for the ElreVia host: an in-memory project loaded from a device description XML
// (PLCs, the devices below them with their connectors and parameters, a redundancy object,
// logger entries), and the object manager over it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using PELTELOR.ElreVia.Core.Logging;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.Redundancy;

namespace PELTELOR.ElreVia.StandIn
{
	public class MetaObject : IMetaObject
	{
		internal readonly List<Guid> SubObjects = new List<Guid>();
		public int ProjectHandle { get; internal set; }
		public Guid ObjectGuid { get; } = Guid.NewGuid();
		public Guid ParentObjectGuid { get; internal set; }
		public Guid[] SubObjectGuids { get { return SubObjects.ToArray(); } }
		public Type ObjectType { get { return Object.GetType(); } }
		public string Name { get; internal set; }
		public IObject Object { get; internal set; }
	}

	public class DeviceObject : IDeviceObject
	{
		public IMetaObject MetaObject { get; } = new MetaObject();
		public DeviceObject Parent { get; internal set; }
		public List<Connector> Connectors { get; } = new List<Connector>();
		/// <summary>"legacy": the online device knows only the legacy adapter query; "none": no adapter service.</summary>
		public string AdapterService { get; set; }
		/// <summary>The code that a PLC without the adapter service answers.</summary>
		public ushort ServiceError { get; set; } = OnlineUtility.ServiceGroupNotSupported;
		public DeviceObject Plc { get { return Parent == null ? this : Parent.Plc; } }
	}

	public class RedundancyObject : IRedundancyObject, IObject
	{
		public IMetaObject MetaObject { get; } = new MetaObject();
		public Guid DeviceObjectGuid { get; internal set; }
	}

	public class Connector : IConnector6, IIoProvider
	{
		public int Id { get; internal set; }
		public int ModuleType { get; internal set; }
		public string[] AllowedPages { get; internal set; }
		public uint InterfaceId { get; internal set; }
		public uint InstanceId { get; internal set; }
		public DeviceObject Device { get; internal set; }
		public ParameterSet Parameters { get; } = new ParameterSet();
		public IParameterSet HostParameterSet { get { return Parameters; } }
		public IDeviceObject GetDeviceObject() { return Device; }
		public IDeviceObject GetHost() { return Device.Plc; }
		public void GetModuleAddress(out uint interfaceId, out uint instanceId) { interfaceId = InterfaceId; instanceId = InstanceId; }
	}

	public class StringRef : IStringRef
	{
		public StringRef(string text) { Default = text; }
		public string Default { get; }
	}

	public class ParameterSection : IParameterSection
	{
		public string Name { get; internal set; }
	}

	public class Parameter : IParameter
	{
		string _value, _onlineValue;
		AccessRight _onlineAccess, _offlineAccess;

		public Parameter(long id, string name, AccessRight onlineAccess, AccessRight offlineAccess, string type, IParameterSection section)
		{
			Id = id; Name = name; _onlineAccess = onlineAccess; _offlineAccess = offlineAccess; BaseType = type; Section = section;
		}

		internal ParameterSet Owner { get; set; }
		public long Id { get; }
		public string Name { get; }
		public string BaseType { get; }
		public IParameterSection Section { get; }
		public KeyValuePair<string, string>[] EnumerationValues { get; set; } = new KeyValuePair<string, string>[0];
		public string Value
		{
			get { return _value; }
			set { if (_value == value) return; _value = value; Owner?.OnChanged(this); }
		}
		/// <summary>The value the PLC reports while it is online.</summary>
		public string OnlineValue
		{
			get { return _onlineValue; }
			set { _onlineValue = value; Owner?.OnOnlineChanged(this); }
		}
		public AccessRight GetAccessRight(bool online) { return online ? _onlineAccess : _offlineAccess; }

		public long GetBitSize() { return BitSize(BaseType); }

		static long BitSize(string type)
		{
			Match m = Regex.Match(type, @"^ARRAY\s*\[\s*(-?\d+)\s*\.\.\s*(-?\d+)\s*\]\s*OF\s+(.+)$", RegexOptions.IgnoreCase);
			if (m.Success)
				return (long.Parse(m.Groups[2].Value) - long.Parse(m.Groups[1].Value) + 1) * BitSize(m.Groups[3].Value);
			m = Regex.Match(type, @"(W?)STRING(?:\((\d+)\))?$", RegexOptions.IgnoreCase);
			if (m.Success)
				return ((m.Groups[2].Success ? long.Parse(m.Groups[2].Value) : 80) + 1) * (m.Groups[1].Length == 1 ? 16 : 8);
			switch (Regex.Replace(type, "^.*:", "").ToUpperInvariant())
			{
				case "WORD": case "INT": case "UINT": return 16;
				case "DWORD": case "DINT": case "UDINT": case "REAL": return 32;
				default: return 8;
			}
		}
	}

	public class StringTable : IStringTable
	{
		public IStringRef CreateStringRef(string nameSpace, string identifier, string defaultText) { return new StringRef(defaultText); }
	}

	public class ParameterSet : IParameterSet2
	{
		readonly List<Parameter> _parameters = new List<Parameter>();
		readonly List<ParameterSection> _sections = new List<ParameterSection>();

		public event EventHandler<ParameterChangedEventArgs> Changed;
		public event EventHandler<ParameterChangedEventArgs> OnlineChanged;
		internal void OnChanged(Parameter p) { Changed?.Invoke(this, new ParameterChangedEventArgs(p)); }
		internal void OnOnlineChanged(Parameter p) { OnlineChanged?.Invoke(this, new ParameterChangedEventArgs(p)); }

		public IStringTable StringTable { get; } = new StringTable();
		public IEnumerator GetEnumerator() { return _parameters.GetEnumerator(); }
		public IParameter GetParameter(long id) { return _parameters.FirstOrDefault(p => p.Id == id); }
		public bool Contains(long id) { return GetParameter(id) != null; }
		public IParameterSection[] GetTopLevelSections() { return _sections.ToArray(); }

		public Parameter Add(Parameter parameter)
		{
			if (Contains(parameter.Id))
				throw new ArgumentException("Parameter " + parameter.Id + " exists already.");
			parameter.Owner = this;
			_parameters.Add(parameter);
			OnChanged(parameter);
			return parameter;
		}

		public IParameter AddParameter(long id, string name, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string type)
		{
			return Add(new Parameter(id, name, onlineAccess, offlineAccess, type, null));
		}

		public IParameter AddParameter(long id, IStringRef name, IStringRef unit, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string type, IParameterSection section)
		{
			return Add(new Parameter(id, ((StringRef)name).Default, onlineAccess, offlineAccess, type, section));
		}

		public void RemoveParameter(long id)
		{
			_parameters.RemoveAll(p => p.Id == id);
		}

		public IParameterSection AddParameterSection(IStringRef name, IStringRef description, int position)
		{
			var section = new ParameterSection { Name = ((StringRef)name).Default };
			_sections.Insert(position < 0 ? _sections.Count : position, section);
			return section;
		}
	}

	public class LoggerEntry : ILoggerEntries
	{
		public uint CmpID { get; internal set; }
		public uint ErrorID { get; internal set; }
		public string Text { get; internal set; }
	}

	public class Project : IObjectManager
	{
		static int _nextHandle;
		readonly Dictionary<Guid, MetaObject> _objects = new Dictionary<Guid, MetaObject>();

		public int Handle { get; } = ++_nextHandle;
		public List<DeviceObject> Devices { get; } = new List<DeviceObject>();
		public List<LoggerEntry> LoggerEntries { get; } = new List<LoggerEntry>();

		public IMetaObjectStub GetMetaObjectStub(int projectHandle, Guid objectGuid) { return GetObjectToRead(projectHandle, objectGuid); }

		public IMetaObject GetObjectToRead(int projectHandle, Guid objectGuid)
		{
			MetaObject meta;
			if (projectHandle != Handle || !_objects.TryGetValue(objectGuid, out meta))
				throw new ArgumentException("No object " + objectGuid + " in project " + projectHandle);
			return meta;
		}

		public DeviceObject Device(string name) { return Devices.First(d => ((MetaObject)d.MetaObject).Name == name); }

		void Add(IObject obj, string name, IObject parent)
		{
			var meta = (MetaObject)obj.MetaObject;
			meta.Object = obj; meta.Name = name; meta.ProjectHandle = Handle;
			if (parent != null)
			{
				meta.ParentObjectGuid = parent.MetaObject.ObjectGuid;
				_objects[meta.ParentObjectGuid].SubObjects.Add(meta.ObjectGuid);
			}
			_objects[meta.ObjectGuid] = meta;
		}

		/// <summary>
		/// Reads a device description: nested &lt;device&gt; elements (a top-level one is a PLC) with
		/// &lt;connector&gt; and &lt;parameter&gt; elements, &lt;redundancy partner="PLC name"/&gt; below a PLC and
		/// &lt;log cmp="" error=""&gt; entries.
		/// </summary>
		public static Project Load(string path)
		{
			var project = new Project();
			XElement root = XDocument.Load(path).Root;
			foreach (XElement device in root.Elements("device"))
				project.LoadDevice(device, null);
			foreach (XElement red in root.Descendants("redundancy"))
			{
				var redundancy = new RedundancyObject { DeviceObjectGuid = project.Device((string)red.Attribute("partner")).MetaObject.ObjectGuid };
				project.Add(redundancy, "Redundancy", project.Device((string)red.Parent.Attribute("name")));
			}
			foreach (XElement log in root.Elements("log"))
				project.LoggerEntries.Add(new LoggerEntry { CmpID = ParseNumber((string)log.Attribute("cmp")), ErrorID = ParseNumber((string)log.Attribute("error")), Text = log.Value });
			return project;
		}

		void LoadDevice(XElement element, DeviceObject parent)
		{
			var device = new DeviceObject { Parent = parent, AdapterService = (string)element.Attribute("adapterService") };
			Add(device, (string)element.Attribute("name"), parent);
			Devices.Add(device);
			foreach (XElement c in element.Elements("connector"))
			{
				var connector = new Connector
				{
					Id = (int)c.Attribute("id"), ModuleType = (int)ParseNumber((string)c.Attribute("moduleType")), Device = device,
					AllowedPages = ((string)c.Attribute("allowedPages") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
					InterfaceId = ParseNumber((string)c.Attribute("interface") ?? "0"), InstanceId = ParseNumber((string)c.Attribute("instance") ?? "0")
				};
				foreach (XElement p in c.Elements("parameter"))
				{
					var access = (AccessRight)Enum.Parse(typeof(AccessRight), (string)p.Attribute("access") ?? "ReadWrite");
					var parameter = new Parameter((long)p.Attribute("id"), (string)p.Attribute("name"), access, access, (string)p.Attribute("type"), null)
					{
						Value = (string)p.Attribute("value"), OnlineValue = (string)p.Attribute("online"),
						EnumerationValues = p.Elements("enum").Select(e => new KeyValuePair<string, string>((string)e.Attribute("value"), e.Value)).ToArray()
					};
					connector.Parameters.Add(parameter);
				}
				device.Connectors.Add(connector);
			}
			foreach (XElement child in element.Elements("device"))
				LoadDevice(child, device);
		}

		static uint ParseNumber(string text)
		{
			return text.StartsWith("16#") ? Convert.ToUInt32(text.Substring(3).Replace("_", ""), 16) : uint.Parse(text);
		}
	}
}
