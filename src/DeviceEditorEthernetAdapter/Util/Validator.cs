namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	public static class Validator
	{
		/// <summary>
		/// False, with the error text, when the value holds a character outside ASCII; true with an
		/// empty text otherwise.
		/// </summary>
		public static bool CheckASCII(string value, out string error)
		{
			foreach (char c in value)
			{
				if (c > 127)
				{
					error = Strings.ErrorNonASCII;
					return false;
				}
			}
			error = string.Empty;
			return true;
		}
	}
}
