// Stand-in for the ElreVia host's IP address control: four number fields of 0-255 separated by dots.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PELTELOR.ElreVia.Controls.Controls
{
	public class IPAddressControl : UserControl
	{
		readonly TextBox[] _fields = new TextBox[4];
		bool _setting;

		/// <summary>Raised when the user changes a field.</summary>
		public event EventHandler FieldChangedEvent;

		public IPAddressControl()
		{
			Size = new Size(150, 22);
			for (int i = 3; i >= 0; i--)
			{
				var field = new TextBox { MaxLength = 3, Dock = DockStyle.Left, Width = 30, TextAlign = HorizontalAlignment.Center, Text = "0" };
				field.TextChanged += OnFieldTextChanged;
				_fields[i] = field;
				Controls.Add(field);
				if (i > 0)
					Controls.Add(new Label { Text = ".", Dock = DockStyle.Left, Width = 6, TextAlign = ContentAlignment.BottomCenter });
			}
		}

		public bool ReadOnly
		{
			get { return _fields[0].ReadOnly; }
			set { foreach (TextBox field in _fields) field.ReadOnly = value; }
		}

		public byte[] AddressBytes
		{
			get { return GetAddressBytes(); }
			set { SetAddressBytes(value); }
		}

		public byte[] GetAddressBytes()
		{
			return _fields.Select(f => { byte b; return byte.TryParse(f.Text, out b) ? b : (byte)0; }).ToArray();
		}

		public void SetAddressBytes(byte[] bytes)
		{
			_setting = true;
			for (int i = 0; i < 4; i++)
				_fields[i].Text = (bytes != null && i < bytes.Length ? bytes[i] : 0).ToString();
			_setting = false;
		}

		void OnFieldTextChanged(object sender, EventArgs e)
		{
			if (!_setting)
				FieldChangedEvent?.Invoke(this, EventArgs.Empty);
		}
	}
}
