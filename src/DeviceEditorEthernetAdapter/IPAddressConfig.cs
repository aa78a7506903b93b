/*
 * Holds an IP configuration as byte arrays for addresses plus a single mode byte.
 */
namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter
{
    internal interface IPAddressConfig
    {
        byte[] Gateway { get; set; }
        byte[] IpAddress { get; set; }
        byte IPConfigMode { get; set; }
        byte[] SubnetMask { get; set; }
    }
}
