/*
 * Shows the adapter's MAC address, module status and network status from an EthernetStatusModel in
 * read-only text boxes. ConfigureComponents must run first, because it reads the value lists of
 * the two status enumerations from the host parameter set. Model_PropertyChanged later maps each
 * numeric status byte to its visible name through these lists. Each change event updates only the
 * text box named by the changed property.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util;
using System.Resources;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.EditorPages
{
	public class EthernetInfoPage : UserControl
	{
		#region variables

		private ExtEnumerationValue<byte>[] networkEnumValues;
		private ExtEnumerationValue<byte>[] moduleEnumValues;

		private IContainer components;
		private GroupBox adapterStatusGroupBox;
		private TextBox macTextBox;
		private Label moduleStatusLabel;
		private Label networkStatusLabel;
		private Label macAddressLabel;
		private TextBox moduleStatusTextBox;
		private TextBox networkStatusTextBox;

		#endregion

		#region constructors

		public EthernetInfoPage()
		{
			InitializeComponent();
		}

		#endregion

		public void ConfigureComponents(IConnector con)
		{
			var parameterSetAdapter = new ParameterSetAdapter(con.HostParameterSet as IParameterSet2);
			// Model_PropertyChanged loops over these arrays, so this method must be called before
			// status events arrive.
			networkEnumValues = parameterSetAdapter.ReadEnumeration<byte>((long)OnlineParamIDs.NetworkStatus).EnumValues;
			moduleEnumValues = parameterSetAdapter.ReadEnumeration<byte>((long)OnlineParamIDs.ModuleStatus).EnumValues;
		}

		public void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			EthernetStatusModel model = sender as EthernetStatusModel;
			if (model != null)
			{
				switch (e.PropertyName)
				{
					case "MAC":
						// MAC Address
						var mac = model.MAC;

						// A missing or short MAC is shown as 00:00:00:00:00:00, and bytes past the
						// sixth are ignored; for example, bytes 0x00,0x1A,0x2B,0x3C,0x4D,0x5E give
						// "00:1A:2B:3C:4D:5E".
						if (mac == null || mac.Length < 6)
							mac = new byte[6];

						macTextBox.Text = String.Format(
							"{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", 
							mac[0],
							mac[1],
							mac[2],
							mac[3],
							mac[4],
							mac[5]
							);
						break;

					case "ModuleStatus":
						// The first entry whose value equals the status byte wins, and return
						// skips the fallback below.
						foreach (var value in moduleEnumValues)
						{
							if (value.Value == model.ModuleStatus)
							{
								moduleStatusTextBox.Text = value.VisibleName;
								return;
							}
						}
						// A status byte with no matching entry clears the box rather than leaving
						// the previous name.
						moduleStatusTextBox.Text = "";
						break;

					case "NetworkStatus":
						foreach (var value in networkEnumValues)
						{
							if (value.Value == model.NetworkStatus)
							{
								networkStatusTextBox.Text = value.VisibleName;
								return;
							}
						}
						networkStatusTextBox.Text = "";
						break;
				}
			}
		}

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EthernetInfoPage));
			adapterStatusGroupBox = new GroupBox();
			moduleStatusTextBox = new TextBox();
			networkStatusTextBox = new TextBox();
			macTextBox = new TextBox();
			moduleStatusLabel = new Label();
			networkStatusLabel = new Label();
			macAddressLabel = new Label();
			adapterStatusGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// adapterStatusGroupBox
			// 
			resources.ApplyResources(adapterStatusGroupBox, "adapterStatusGroupBox");
			adapterStatusGroupBox.Controls.Add(moduleStatusTextBox);
			adapterStatusGroupBox.Controls.Add(networkStatusTextBox);
			adapterStatusGroupBox.Controls.Add(macTextBox);
			adapterStatusGroupBox.Controls.Add(moduleStatusLabel);
			adapterStatusGroupBox.Controls.Add(networkStatusLabel);
			adapterStatusGroupBox.Controls.Add(macAddressLabel);
			adapterStatusGroupBox.Name = "adapterStatusGroupBox";
			adapterStatusGroupBox.TabStop = false;
			// 
			// moduleStatusTextBox
			// 
			resources.ApplyResources(moduleStatusTextBox, "moduleStatusTextBox");
			moduleStatusTextBox.Name = "moduleStatusTextBox";
			moduleStatusTextBox.ReadOnly = true;
			// 
			// networkStatusTextBox
			// 
			resources.ApplyResources(networkStatusTextBox, "networkStatusTextBox");
			networkStatusTextBox.Name = "networkStatusTextBox";
			networkStatusTextBox.ReadOnly = true;
			// 
			// macTextBox
			// 
			resources.ApplyResources(macTextBox, "macTextBox");
			macTextBox.Name = "macTextBox";
			macTextBox.ReadOnly = true;
			// 
			// moduleStatusLabel
			// 
			resources.ApplyResources(moduleStatusLabel, "moduleStatusLabel");
			moduleStatusLabel.Name = "moduleStatusLabel";
			// 
			// networkStatusLabel
			// 
			resources.ApplyResources(networkStatusLabel, "networkStatusLabel");
			networkStatusLabel.Name = "networkStatusLabel";
			// 
			// macAddressLabel
			// 
			resources.ApplyResources(macAddressLabel, "macAddressLabel");
			macAddressLabel.Name = "macAddressLabel";
			// 
			// EthernetInfoPage
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.Controls.Add(adapterStatusGroupBox);
			this.Name = "EthernetInfoPage";
			resources.ApplyResources(this, "$this");
			adapterStatusGroupBox.ResumeLayout(false);
			adapterStatusGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
