/*
 * Exposes IP address, subnet mask and default gateway as settable byte arrays.
 */
namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters
{
	interface IIPParameters
	{
		byte[] IPAddress { get; set; }
		byte[] SubnetMask { get; set; }
		byte[] DefaultGateway { get; set; }
	}
}
