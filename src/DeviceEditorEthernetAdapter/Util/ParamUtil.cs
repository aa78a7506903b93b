using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	/// <summary>
	/// Parses the IEC literal text of parameter values: TRUE/FALSE, 5, 16#05, BYTE#5, 'text' and
	/// arrays such as [192, 168, 0, 1].
	/// </summary>
	public static class ParamUtil
	{
		public static byte[] CreateIPfromArrayString(string value)
		{
			return ParseArray<byte>(value);
		}

		/// <summary>
		/// A null literal gives the type's default value.
		/// </summary>
		public static T ParseValue<T>(string literal)
		{
			if (literal == null)
				return default(T);
			literal = literal.Trim();
			if (typeof(T) == typeof(string))
				return (T)(object)ParseString(literal);
			if (typeof(T) == typeof(bool))
				return (T)(object)ParseBool(literal);
			return (T)Convert.ChangeType(ParseInteger(literal), typeof(T), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A null literal gives null.
		/// </summary>
		public static T[] ParseArray<T>(string literal)
		{
			if (literal == null)
				return null;
			literal = literal.Trim();
			if (!literal.StartsWith("[") || !literal.EndsWith("]"))
				throw new FormatException("Not an array: " + literal);
			string inner = literal.Substring(1, literal.Length - 2).Trim();
			if (inner.Length == 0)
				return new T[0];
			string[] items = inner.Split(',');
			T[] values = new T[items.Length];
			for (int i = 0; i < items.Length; i++)
				values[i] = ParseValue<T>(items[i]);
			return values;
		}

		private static bool ParseBool(string literal)
		{
			string text = Regex.Replace(literal, "^BOOL#", "", RegexOptions.IgnoreCase).ToUpperInvariant();
			if (text == "TRUE" || text == "1")
				return true;
			if (text == "FALSE" || text == "0")
				return false;
			throw new FormatException("Not a boolean: " + literal);
		}

		private static long ParseInteger(string literal)
		{
			// A type prefix such as BYTE# is dropped; 2#, 8# and 16# give the base.
			Match m = Regex.Match(literal.Replace("_", ""), @"^(?:[A-Za-z]\w*#)?(-)?(?:(2|8|16)#)?([0-9A-Fa-f]+)$");
			if (!m.Success)
				throw new FormatException("Not an integer: " + literal);
			int numberBase = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 10;
			long value = numberBase == 10 ? long.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) : Convert.ToInt64(m.Groups[3].Value, numberBase);
			return m.Groups[1].Success ? -value : value;
		}

		/// <summary>
		/// Text in single or double quotes loses them and its $ escapes; other text stays as it is.
		/// </summary>
		private static string ParseString(string literal)
		{
			if (literal.Length < 2 || (literal[0] != '\'' && literal[0] != '"') || literal[literal.Length - 1] != literal[0])
				return literal;
			StringBuilder text = new StringBuilder();
			for (int i = 1; i < literal.Length - 1; i++)
			{
				char c = literal[i];
				if (c == '$' && i + 1 < literal.Length - 1)
				{
					char e = literal[++i];
					switch (char.ToUpperInvariant(e))
					{
						case 'L': case 'N': c = '\n'; break;
						case 'R': c = '\r'; break;
						case 'T': c = '\t'; break;
						default: c = e; break;
					}
				}
				text.Append(c);
			}
			return text.ToString();
		}
	}
}
