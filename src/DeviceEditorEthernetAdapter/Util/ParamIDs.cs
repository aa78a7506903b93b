namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	/// <summary>
	/// IDs of the configured network parameters, as EthernetConfigModel reads them.
	/// </summary>
	public enum ParamIDs : long
	{
		IpAddress = 0,
		SubnetMask = 1,
		Gateway = 2,
		TransferRate = 3,
		IpConfigMode = 4,
		DeviceName = 5,
		WebServer = 6,
		InterfaceName = 10,
		EthernetProtocol = 11
	}
}
