using PELTELOR.ElreVia.DeviceObject;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	/// <summary>
	/// Wraps one parameter of a parameter set; an absent parameter gives an adapter that does not
	/// exist and holds default values.
	/// </summary>
	public abstract class ParamAdapter
	{
		private IParameter _parameter;

		internal void Init(IParameter param)
		{
			_parameter = param;
			Wrap(param);
		}

		public bool Exists
		{
			get { return _parameter != null; }
		}

		public IParameter Parameter
		{
			get { return _parameter; }
		}

		/// <summary>
		/// Reads the value of the parameter; param is null when it is absent.
		/// </summary>
		protected abstract void Wrap(IParameter param);
	}

	/// <summary>
	/// A parameter whose IEC literal reads as one value of T.
	/// </summary>
	public abstract class ValueParameter<T> : ParamAdapter
	{
		private T _value;

		protected override void Wrap(IParameter param)
		{
			if (Exists)
				_value = ParamUtil.ParseValue<T>(param.Value);
		}

		protected T Value
		{
			get { return _value; }
		}

		public static implicit operator T(ValueParameter<T> param)
		{
			return param.Value;
		}
	}

	public class StringParameter : ValueParameter<string>
	{
		public string StringValue
		{
			get { return Value; }
		}
	}

	public class BoolParameter : ValueParameter<bool>
	{
		public bool BooleanValue
		{
			get { return Value; }
		}
	}

	public class NumberParameter<T> : ValueParameter<T>
	{
		public T NumericValue
		{
			get { return Value; }
		}
	}

	/// <summary>
	/// A number parameter with the values and visible names of its enumeration; an absent one has
	/// no values.
	/// </summary>
	public class EnumerationParameter<T> : NumberParameter<T>
	{
		private ExtEnumerationValue<T>[] _enumValues = new ExtEnumerationValue<T>[0];

		protected override void Wrap(IParameter param)
		{
			base.Wrap(param);
			if (Exists)
			{
				_enumValues = new ExtEnumerationValue<T>[param.EnumerationValues.Length];
				for (int i = 0; i < _enumValues.Length; i++)
					_enumValues[i] = new ExtEnumerationValue<T>(ParamUtil.ParseValue<T>(param.EnumerationValues[i].Key), param.EnumerationValues[i].Value);
			}
		}

		public ExtEnumerationValue<T>[] EnumValues
		{
			get { return _enumValues; }
		}
	}

	public class ArrayParameter<T> : ParamAdapter
	{
		private T[] _value;

		protected override void Wrap(IParameter param)
		{
			if (Exists)
				_value = ParamUtil.ParseArray<T>(param.Value);
		}

		public T[] ArrayValue
		{
			get { return _value; }
		}

		public static implicit operator T[](ArrayParameter<T> param)
		{
			return param.ArrayValue;
		}
	}

	/// <summary>
	/// One value of an enumeration; combo boxes bind to Value and VisibleName.
	/// </summary>
	public class ExtEnumerationValue<T>
	{
		public ExtEnumerationValue(T value, string visibleName)
		{
			Value = value;
			VisibleName = visibleName;
		}

		public T Value { get; private set; }

		public string VisibleName { get; private set; }
	}
}
