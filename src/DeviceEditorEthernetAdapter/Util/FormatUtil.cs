using System;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	/// <summary>
	/// Writes values as IEC literal text.
	/// </summary>
	public static class FormatUtil
	{
		/// <summary>
		/// Bytes 0 and 26 give [16#00, 16#1A].
		/// </summary>
		public static string CreateIECArrayHex(byte[] bytes)
		{
			return "[" + string.Join(", ", Array.ConvertAll(bytes, b => "16#" + b.ToString("X2"))) + "]";
		}

		internal static string CreateIECArray(byte[] bytes)
		{
			return "[" + string.Join(", ", bytes) + "]";
		}

		/// <summary>
		/// Quotes the text and escapes $ and ' as $$ and $'.
		/// </summary>
		internal static string CreateIECString(string text)
		{
			return "'" + (text ?? string.Empty).Replace("$", "$$").Replace("'", "$'") + "'";
		}
	}
}
