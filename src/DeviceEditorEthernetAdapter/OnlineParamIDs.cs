/*
 * Identifiers of online device parameters, stored as long values.
 */
namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter
{
    public enum OnlineParamIDs :  long
    {
        IpAddress = 100,
        SubnetMask = 101,
        Gateway = 102,
        TransferRate = 103,
        IpConfigMode = 104,
        DeviceName = 105,
        WebServer = 106,
        NetworkStatus = 107,
        ModuleStatus = 108,
        MAC = 109,
        InterfaceName = 110,
        EthernetProtocol = 111,
        /// <summary>
        /// These three members use a separate range starting at 10000000, apart from the 100 to 111
        /// block.
        /// </summary>
        WebServerVisible = 10000000,
        InterfaceNameVisible = 10000001,
        OnlineStatusScreenEnabled = 10000002
    }
}
