using PELTELOR.ElreVia.DeviceEditor;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters
{
	/// <summary>
	/// One network adapter of a PLC, as its adapter query reports it; a legacy query reports no
	/// type, flags or gateway.
	/// </summary>
	internal class AdapterInfo : IAdapterInfo, IIPParameters
	{
		public string AdapterName { get; set; }
		public bool AdapterLegacy { get; set; }
		public AdapterType Type { get; set; }
		public AdapterFlags Flags { get; set; }
		public byte[] MAC { get; set; }
		public byte[] IPAddress { get; set; }
		public byte[] SubnetMask { get; set; }
		public byte[] DefaultGateway { get; set; }

		public byte[] GetAdapterMAC() { return MAC; }
		public byte[] GetAdapterIPAddress() { return IPAddress; }
		public byte[] GetAdapterSubnetMask() { return SubnetMask; }
		public byte[] GetAdapterDefaultGateway() { return DefaultGateway; }
	}
}
