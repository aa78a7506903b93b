/*
 * Dialog listing a PLC's network adapters, one row per AdapterInfo with its name, addresses and
 * MAC. Init fills the rows and selects the configured adapter; selecting a row stores its
 * AdapterInfo in Model.SelectedAdapter and enables OK, and double-clicking a selected row closes
 * with OK. The address and MAC columns can be hidden by setting their width to zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters
{
	/// <summary>
	/// Lists the adapters of a PLC; the row picked when the form closes with OK is
	/// Model.SelectedAdapter.
	/// </summary>
	internal class NetworkAdapterForm : Form
	{
		internal class NetworkAdapterModel
		{
			public AdapterInfo SelectedAdapter { get; set; }
		}

		/// <summary>
		/// Width of a shown address or MAC column; a hidden one gets width 0.
		/// </summary>
		private const int COLUMN_WIDTH = 110;

		private ListView _adapterListView;
		private ColumnHeader _nameColumn;
		private ColumnHeader _ipAddressColumn;
		private ColumnHeader _subnetMaskColumn;
		private ColumnHeader _gatewayColumn;
		private ColumnHeader _macColumn;
		private Button _okButton;
		private Button _cancelButton;

		public NetworkAdapterForm()
		{
			InitializeComponent();
			Model = new NetworkAdapterModel();
		}

		public NetworkAdapterModel Model { get; private set; }

		/// <summary>
		/// Fills the list and selects the row of the configured adapter, if the PLC has it.
		/// </summary>
		public void Init(List<AdapterInfo> infos, string configuredAdapter)
		{
			_adapterListView.Items.Clear();
			foreach (AdapterInfo info in infos)
			{
				ListViewItem item = new ListViewItem(new string[] { info.AdapterName, FormatAddress(info.IPAddress), FormatAddress(info.SubnetMask), FormatAddress(info.DefaultGateway), FormatMAC(info.MAC) });
				item.Tag = info;
				_adapterListView.Items.Add(item);
				// Names are compared exactly and case-sensitively; with no match no row is
				// selected.
				if (info.AdapterName == configuredAdapter)
					item.Selected = true;
			}
		}

		public void DisplayIPAddress(bool display) { ShowColumn(_ipAddressColumn, display); }
		public void DisplaySubnetMask(bool display) { ShowColumn(_subnetMaskColumn, display); }
		public void DisplayDefaultGateway(bool display) { ShowColumn(_gatewayColumn, display); }
		public void DisplayMAC(bool display) { ShowColumn(_macColumn, display); }

		private static void ShowColumn(ColumnHeader column, bool display)
		{
			column.Width = display ? COLUMN_WIDTH : 0;
		}

		private static string FormatAddress(byte[] address)
		{
			return address == null ? string.Empty : string.Join(".", address);
		}

		private static string FormatMAC(byte[] mac)
		{
			// Bytes 0, 26, 255 give 00:1A:FF.
			return mac == null ? string.Empty : BitConverter.ToString(mac).Replace('-', ':');
		}

		private void _adapterListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With no row selected the model is cleared and OK is disabled again.
			Model.SelectedAdapter = _adapterListView.SelectedItems.Count > 0 ? (AdapterInfo)_adapterListView.SelectedItems[0].Tag : null;
			_okButton.Enabled = Model.SelectedAdapter != null;
		}

		private void _adapterListView_DoubleClick(object sender, EventArgs e)
		{
			// A double-click with nothing selected does not close the form.
			if (Model.SelectedAdapter != null)
				DialogResult = DialogResult.OK;
		}

		#region Designer

		private void InitializeComponent()
		{
			this._adapterListView = new ListView();
			this._nameColumn = new ColumnHeader();
			this._ipAddressColumn = new ColumnHeader();
			this._subnetMaskColumn = new ColumnHeader();
			this._gatewayColumn = new ColumnHeader();
			this._macColumn = new ColumnHeader();
			this._okButton = new Button();
			this._cancelButton = new Button();
			this.SuspendLayout();
			// 
			// _adapterListView
			// 
			this._adapterListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._adapterListView.Columns.AddRange(new ColumnHeader[] { this._nameColumn, this._ipAddressColumn, this._subnetMaskColumn, this._gatewayColumn, this._macColumn });
			this._adapterListView.FullRowSelect = true;
			this._adapterListView.HideSelection = false;
			this._adapterListView.Location = new Point(12, 12);
			this._adapterListView.MultiSelect = false;
			this._adapterListView.Name = "_adapterListView";
			this._adapterListView.Size = new Size(610, 200);
			this._adapterListView.View = View.Details;
			this._adapterListView.SelectedIndexChanged += new EventHandler(this._adapterListView_SelectedIndexChanged);
			this._adapterListView.DoubleClick += new EventHandler(this._adapterListView_DoubleClick);
			this._nameColumn.Text = "Adapter";
			this._nameColumn.Width = 150;
			this._ipAddressColumn.Text = "IP Address";
			this._ipAddressColumn.Width = COLUMN_WIDTH;
			this._subnetMaskColumn.Text = "Subnet Mask";
			this._subnetMaskColumn.Width = COLUMN_WIDTH;
			this._gatewayColumn.Text = "Default Gateway";
			this._gatewayColumn.Width = COLUMN_WIDTH;
			this._macColumn.Text = "MAC Address";
			this._macColumn.Width = COLUMN_WIDTH;
			// 
			// _okButton
			// 
			this._okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._okButton.DialogResult = DialogResult.OK;
			this._okButton.Enabled = false;
			this._okButton.Location = new Point(466, 222);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new Size(75, 23);
			this._okButton.Text = "OK";
			// 
			// _cancelButton
			// 
			this._cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._cancelButton.DialogResult = DialogResult.Cancel;
			this._cancelButton.Location = new Point(547, 222);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new Size(75, 23);
			this._cancelButton.Text = "Cancel";
			// 
			// NetworkAdapterForm
			// 
			this.AcceptButton = this._okButton;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new Size(634, 257);
			this.Controls.Add(this._adapterListView);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._cancelButton);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "NetworkAdapterForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Select Network Adapter";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
