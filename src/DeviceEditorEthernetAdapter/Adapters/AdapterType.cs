/*
 * Adapter kinds as ushort codes; the default value zero names none.
 */
namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters
{
	enum AdapterType : ushort
	{
		ETHERNET	= 1,	
		LOCALHOST	= 2,
		PPP			= 3,
		WIRELESS	= 4
	}
}
