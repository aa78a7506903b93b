using PELTELOR.ElreVia.DeviceObject;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	/// <summary>
	/// Reads and writes the parameters of a set by id, as typed values. Absent parameters read as
	/// absent adapters, and writes to them are left out.
	/// </summary>
	public class ParameterSetAdapter
	{
		private IParameterSet2 _parameterSet;

		public ParameterSetAdapter(IParameterSet2 parameterSet)
		{
			_parameterSet = parameterSet;
		}

		private IParameter GetParameter(long id)
		{
			return _parameterSet == null ? null : _parameterSet.GetParameter(id);
		}

		public T Read<T>(long id) where T : ParamAdapter, new()
		{
			T adapter = new T();
			adapter.Init(GetParameter(id));
			return adapter;
		}

		public StringParameter ReadString(long id) { return Read<StringParameter>(id); }

		public BoolParameter ReadBool(long id) { return Read<BoolParameter>(id); }

		public NumberParameter<T> ReadNumber<T>(long id) { return Read<NumberParameter<T>>(id); }

		public ArrayParameter<T> ReadArray<T>(long id) { return Read<ArrayParameter<T>>(id); }

		public EnumerationParameter<T> ReadEnumeration<T>(long id) { return Read<EnumerationParameter<T>>(id); }

		/// <summary>
		/// An absent parameter has no access.
		/// </summary>
		public AccessRight GetAccessRight(long id, bool online)
		{
			IParameter param = GetParameter(id);
			return param == null ? AccessRight.None : param.GetAccessRight(online);
		}

		/// <summary>
		/// A string parameter gets the value as a quoted IEC string; any other gets the text as the
		/// literal it is, such as an array from FormatUtil.CreateIECArrayHex.
		/// </summary>
		public void Write(long id, string value)
		{
			IParameter param = GetParameter(id);
			if (param != null)
				param.Value = param.BaseType.ToUpperInvariant().Contains("STRING") ? FormatUtil.CreateIECString(value) : value;
		}

		public void Write(long id, bool value)
		{
			WriteLiteral(id, value ? "TRUE" : "FALSE");
		}

		public void Write(long id, byte value)
		{
			WriteLiteral(id, value.ToString());
		}

		public void Write(long id, byte[] value)
		{
			if (value != null)
				WriteLiteral(id, FormatUtil.CreateIECArray(value));
		}

		private void WriteLiteral(long id, string literal)
		{
			IParameter param = GetParameter(id);
			if (param != null)
				param.Value = literal;
		}
	}
}
