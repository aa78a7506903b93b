/*
 * Shows an IIPParameters model in three address fields and writes each field change back to it.
 * Init stores the model, sets the online state and fills the fields; before Init, field changes
 * are written nowhere. IsOnline makes all three fields read-only or editable together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PELTELOR.ElreVia.Controls.Controls;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters
{
	/// <summary>
	/// Shows the IP address, subnet mask and gateway of an IIPParameters model; edits are written
	/// back to the model given to Init. Online the fields are read-only.
	/// </summary>
	internal class IPParameterControl : UserControl
	{
		private IIPParameters _model;
		private bool _isOnline;

		private Label _ipAddressLabel;
		private Label _subnetMaskLabel;
		private Label _gatewayLabel;
		private IPAddressControl _ipAddressControl;
		private IPAddressControl _subnetMaskControl;
		private IPAddressControl _gatewayControl;

		public IPParameterControl()
		{
			InitializeComponent();
		}

		public bool IsOnline
		{
			get { return _isOnline; }
			set
			{
				_isOnline = value;
				_ipAddressControl.ReadOnly = value;
				_subnetMaskControl.ReadOnly = value;
				_gatewayControl.ReadOnly = value;
			}
		}

		public void Init(IIPParameters model, bool isOnline)
		{
			_model = model;
			IsOnline = isOnline;
			DisplayModelValues(model);
		}

		/// <summary>
		/// Fills the fields from the model passed in, which may differ from the one stored by Init;
		/// edits still go to the stored model.
		/// </summary>
		public void DisplayModelValues(IIPParameters model)
		{
			_ipAddressControl.SetAddressBytes(model.IPAddress);
			_subnetMaskControl.SetAddressBytes(model.SubnetMask);
			_gatewayControl.SetAddressBytes(model.DefaultGateway);
		}

		private void OnFieldChanged(object sender, EventArgs e)
		{
			if (_model == null)
				return;
			// The sender tells which field changed, so only that one property of the model is
			// written.
			if (sender == _ipAddressControl)
				_model.IPAddress = _ipAddressControl.GetAddressBytes();
			else if (sender == _subnetMaskControl)
				_model.SubnetMask = _subnetMaskControl.GetAddressBytes();
			else if (sender == _gatewayControl)
				_model.DefaultGateway = _gatewayControl.GetAddressBytes();
		}

		#region Designer

		private void InitializeComponent()
		{
			this._ipAddressLabel = new Label();
			this._subnetMaskLabel = new Label();
			this._gatewayLabel = new Label();
			this._ipAddressControl = new IPAddressControl();
			this._subnetMaskControl = new IPAddressControl();
			this._gatewayControl = new IPAddressControl();
			this.SuspendLayout();
			// 
			// labels
			// 
			this._ipAddressLabel.Location = new Point(0, 3);
			this._ipAddressLabel.Name = "_ipAddressLabel";
			this._ipAddressLabel.Size = new Size(110, 20);
			this._ipAddressLabel.Text = "IP Address";
			this._subnetMaskLabel.Location = new Point(0, 31);
			this._subnetMaskLabel.Name = "_subnetMaskLabel";
			this._subnetMaskLabel.Size = new Size(110, 20);
			this._subnetMaskLabel.Text = "Subnet Mask";
			this._gatewayLabel.Location = new Point(0, 59);
			this._gatewayLabel.Name = "_gatewayLabel";
			this._gatewayLabel.Size = new Size(110, 20);
			this._gatewayLabel.Text = "Default Gateway";
			// 
			// address controls
			// 
			this._ipAddressControl.Location = new Point(115, 0);
			this._ipAddressControl.Name = "_ipAddressControl";
			this._ipAddressControl.FieldChangedEvent += new EventHandler(this.OnFieldChanged);
			this._subnetMaskControl.Location = new Point(115, 28);
			this._subnetMaskControl.Name = "_subnetMaskControl";
			this._subnetMaskControl.FieldChangedEvent += new EventHandler(this.OnFieldChanged);
			this._gatewayControl.Location = new Point(115, 56);
			this._gatewayControl.Name = "_gatewayControl";
			this._gatewayControl.FieldChangedEvent += new EventHandler(this.OnFieldChanged);
			// 
			// IPParameterControl
			// 
			this.Controls.Add(this._ipAddressLabel);
			this.Controls.Add(this._subnetMaskLabel);
			this.Controls.Add(this._gatewayLabel);
			this.Controls.Add(this._ipAddressControl);
			this.Controls.Add(this._subnetMaskControl);
			this.Controls.Add(this._gatewayControl);
			this.Name = "IPParameterControl";
			this.Size = new Size(270, 82);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
