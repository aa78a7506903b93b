/*
 * Byte codes for the IP configuration modes, plus a factory that claims connectors of module type
 * 111. For those it reports a match of 100 and creates an EthernetEditor.
 */
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.ComponentModel;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceObject;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter
{

	public class IPConfigMode
	{
		public const byte FIXED = 0;
		public const byte BOOTP = 1;
		public const byte DHCP = 2;
	}

	[TypeGuid("{E93DA8D2-F9F5-4ed6-8973-31B6A0139B5E}")]
	public class EthernetEditorFactory : IConnectorEditorFactory
	{
		#region IConnectorEditorFactory Member
		public static readonly int MODULE_TYPE = 111;

		/// <summary>
		/// Returns -1 for every other module type.
		/// </summary>
		public int GetMatch(IDeviceObject deviceObject, IConnector connector)
		{
			if (connector.ModuleType == MODULE_TYPE)
				return 100;

			return -1;
		}

		public IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector, HideParameterDelegate paramFilter)
		{
			// Any other module type gets null. The device object and paramFilter are not used.
			if (connector.ModuleType == MODULE_TYPE)
				return new EthernetEditor();
			return null;
		}
		#endregion
	}
}
