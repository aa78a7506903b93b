/*
 * Combinable bit flags for adapter IP state; NONE is zero, others one bit each.
 */
using System;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters
{
	[Flags()]
	internal enum AdapterFlags : uint
	{ 
		NONE						= 0,
		INACTIVE					= 1,
		ALIAS_IP					= 2,
		DYNAMIC_IP					= 4,
		FIX_IP						= 8,
		IP_CHANGE_ALLOWED			= 0x10,
		GATEWAY_INFO_VALID			= 0x20
	}
}
