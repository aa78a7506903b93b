/*
 * Wraps a parameter whose value holds an IP address in string form and exposes it as a byte array,
 * also available through an implicit byte[] conversion.
 */
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	public class IPAddressParameter : ParamAdapter
	{
		private byte[] _addressBytes;

		protected override void Wrap(IParameter param)
		{
			// If Exists is false, _addressBytes is not assigned here, so AddressBytes stays null.
			if (Exists)
			{
				_addressBytes = ParamUtil.CreateIPfromArrayString(param.Value);
			}
		}

		public byte[] AddressBytes
		{
			get { return _addressBytes; }
		}

		public static implicit operator byte[](IPAddressParameter param)
		{
			return param.AddressBytes;
		}
	}
	
}
