/*
 * Shows an Ethernet adapter's settings in a WinForms page and writes the user's edits into an
 * EthernetConfigModel. ConfigureComponents fills the combo boxes and visibility from the host
 * parameter set, then enables each control from its write right, unless disableControls ran first.
 * ApplyModel copies model values into the controls, and InitEvents hooks the control events so
 * that later edits go to whichever model _model holds. Model_PropertyChanged copies changes from
 * an EthernetStatusModel back into the controls. Unless the page is disabled, ConfigureComponents
 * must run before a fixed-IP mode is applied, because ac is created only there.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PELTELOR.ElreVia.Controls.Controls;
using PELTELOR.ElreVia.Core.OnlineHelp;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util;
using PELTELOR.ElreVia.DeviceObject;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.EditorPages {
	[AssociatedOnlineHelpTopic("core_Ethernet_Adapter_Configuration_Editor.chm::/_enad_edt_general.htm")]
	[AssociatedOnlineHelpTopic("core_Ethernet_Adapter_Configuration_Editor.chm::/Ethernet_Configuration.htm")]
	[AssociatedOnlineHelpTopic("core.DeviceEditorEthernetAdapter.editor.chm::/Ethernet_Configuration.htm")]
	public class EthernetSettingsPage : UserControl, IEditorPage {

		#region IEditorPage Implementation
		public string PageName {
			get { return "EthernetConfig"; }
		}

		public string PageTitle {
			get { return settingsGroupBox.Text; }
			set {
				settingsGroupBox.Text = value;
			}
		}

		/// <summary>
		/// The page has no icon of its own.
		/// </summary>
		public System.Drawing.Icon Icon {
			get { return null; }
		}

		public System.Windows.Forms.Control Control {
			get { return this; }
		}
		#endregion

		/// <summary>
		/// Set only by disableControls. It makes ConfigureComponents skip the access setup and
		/// keeps the address fields disabled in ApplyIPAddressMode.
		/// </summary>
		private bool _controlsDisabled;
		/// <summary>
		/// Stays null until ConfigureComponentAccess runs. ApplyIPAddressMode reads it only when
		/// the mode is fixed and the page is not disabled.
		/// </summary>
		private AccessCheck ac;
		private EthernetConfigModel _model = new EthernetConfigModel();
		/// <summary>
		/// There is no end anchor, so callers compare the match length with the whole name. "eth0"
		/// matches all 4 chars and passes. "eth-" matches only "eth", 3 of 4, and fails. "a" fails
		/// because \w+ needs a second character.
		/// </summary>
		private Regex interfaceNameRex = new Regex("^[a-zA-Z]\\w*\\-?\\w+");
		/// <summary>
		/// Each dot-separated part after the first also needs at least two word characters.
		/// "plc-1.line2" matches all 11 chars. "plc.a" matches only "plc", so it fails.
		/// </summary>
		private Regex deviceNameRex = new Regex("^[a-zA-Z]\\w*\\-?\\w+(\\.\\w+\\-?\\w+)*");


		public EthernetSettingsPage() {
			InitializeComponent();
		}

		/// <summary>
		/// Text boxes become ReadOnly rather than disabled, and the combos switch to Simple style.
		/// Calling this before ConfigureComponents keeps the access setup from enabling the
		/// controls again.
		/// </summary>
		public void disableControls() {
			_controlsDisabled = true;

			interfaceNameTextBox.ReadOnly = true;
			networkNameTextBox.ReadOnly = true;
			dhcpRadioButton.Enabled = false;
			bootpRadioButton.Enabled = false;
			fixedIPRadioButton.Enabled = false;
			ipAddressControl.Enabled = false;
			subnetIpAddressControl.Enabled = false;
			gatewayIpAddressControl.Enabled = false;
			webServerCheckBox.Enabled = false;
			transferRateComboBox.Enabled = false;
			transferRateComboBox.DropDownStyle = ComboBoxStyle.Simple;
			etherNetProtocol.Enabled = false;
			etherNetProtocol.DropDownStyle = ComboBoxStyle.Simple;
		}

		/// <summary>
		/// A control is enabled only if its parameter exists and carries the Write right. The three
		/// radio buttons share the IpConfigMode right.
		/// </summary>
		private void ConfigureComponentAccess(IConnector con) {
			ac = new AccessCheck(con.HostParameterSet);

			interfaceNameTextBox.Enabled = ac.CheckEditable(ParamIDs.InterfaceName);
			networkNameTextBox.Enabled = ac.CheckEditable(ParamIDs.DeviceName);

			bool ipModeEnabled = ac.CheckEditable(ParamIDs.IpConfigMode);
			dhcpRadioButton.Enabled = ipModeEnabled;
			bootpRadioButton.Enabled = ipModeEnabled;
			fixedIPRadioButton.Enabled = ipModeEnabled;

			ipAddressControl.Enabled = ac.CheckEditable(ParamIDs.IpAddress);
			subnetIpAddressControl.Enabled = ac.CheckEditable(ParamIDs.SubnetMask);
			gatewayIpAddressControl.Enabled = ac.CheckEditable(ParamIDs.Gateway);
			webServerCheckBox.Enabled = ac.CheckEditable(ParamIDs.WebServer);

			transferRateComboBox.Enabled = ac.CheckEditable(ParamIDs.TransferRate);
			transferRateComboBox.DropDownStyle = ac.CheckEditable(ParamIDs.TransferRate) ? ComboBoxStyle.DropDownList : ComboBoxStyle.Simple;

			etherNetProtocol.Enabled = ac.CheckEditable(ParamIDs.EthernetProtocol);
			etherNetProtocol.DropDownStyle = ac.CheckEditable(ParamIDs.EthernetProtocol) ? ComboBoxStyle.DropDownList : ComboBoxStyle.Simple;

		}

		public void ConfigureComponents(IConnector con) {
			// If the host set does not implement IParameterSet2, the as-cast passes null to the
			// adapter.
			ParameterSetAdapter parameterSetAdapter = new ParameterSetAdapter(con.HostParameterSet as IParameterSet2);
			// DataSource is set before DisplayMember and ValueMember so that SelectedValue later
			// maps to each entry's Value byte.
			transferRateComboBox.DataSource = parameterSetAdapter.ReadEnumeration<byte>((long)ParamIDs.TransferRate).EnumValues;
			transferRateComboBox.DisplayMember = "VisibleName";
			transferRateComboBox.ValueMember = "Value";

			interfaceNamePanel.Visible = parameterSetAdapter.ReadBool((long)OnlineParamIDs.InterfaceNameVisible).BooleanValue;

			webServerCheckBox.Visible = parameterSetAdapter.ReadBool((long)OnlineParamIDs.WebServerVisible).BooleanValue;

			// The protocol combo and its label are made visible only when the parameter exists.
			// Otherwise they keep the visibility set by the designer resources.
			if (parameterSetAdapter.ReadEnumeration<byte>((long)ParamIDs.EthernetProtocol).Exists) {
				etherNetProtocol.DataSource = parameterSetAdapter.ReadEnumeration<byte>((long)ParamIDs.EthernetProtocol).EnumValues;
				etherNetProtocol.DisplayMember = "VisibleName";
				etherNetProtocol.ValueMember = "Value";
				etherNetProtocol.Visible = true;
				etherNetProtocolLabel.Visible = true;
			}

			if (!_controlsDisabled) {
				ConfigureComponentAccess(con);
			}
		}

		/// <summary>
		/// _model is assigned before any control is filled. Once InitEvents has run, each control
		/// handler fires during this method and writes the same value into the new model, not the
		/// old one. The name checks also read _model. EnableEvents is switched off for the duration
		/// and on again at the end.
		/// </summary>
		public void ApplyModel(EthernetConfigModel model) {
			model.EnableEvents = false;
			_model = model;

			interfaceNameTextBox.Text = model.InterfaceName;
			CheckInterfaceNameLength();
			networkNameTextBox.Text = model.DeviceName;
			CheckDeviceNameLength();

			webServerCheckBox.Checked = model.WebServer;
			transferRateComboBox.SelectedValue = model.TransferRate;

			etherNetProtocol.SelectedValue = model.EtherNetProtocol;

			ApplyIPAddressMode(model);

			model.EnableEvents = true;
		}

		/// <summary>
		/// Reacts only when the sender is an EthernetStatusModel and matches properties by their
		/// literal names. A null address leaves the field showing its previous bytes.
		/// </summary>
		public void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			EthernetStatusModel model = sender as EthernetStatusModel;
			if (model != null) {
				switch (e.PropertyName) {
					case "InterfaceName":
						interfaceNameTextBox.Text = model.InterfaceName;
						break;
					case "DeviceName":
						networkNameTextBox.Text = model.DeviceName;
						break;
					case "IPConfigMode":
						ApplyIPAddressMode(model);
						break;
					case "IpAddress":
						if (model.IpAddress != null) {
							ipAddressControl.SetAddressBytes(model.IpAddress);
						}
						break;
					case "Gateway":
						if (model.Gateway != null) {
							gatewayIpAddressControl.SetAddressBytes(model.Gateway);
						}
						break;
					case "SubnetMask":
						if (model.SubnetMask != null) {
							subnetIpAddressControl.SetAddressBytes(model.SubnetMask);
						}
						break;
					case "WebServer":
						webServerCheckBox.Checked = model.WebServer;
						break;
					case "TransferRate":
						transferRateComboBox.SelectedValue = model.TransferRate;
						break;
					case "EtherNetProtocol":
						etherNetProtocol.SelectedValue = model.EtherNetProtocol;
						break;
				}
			}
		}

		/// <summary>
		/// Takes the shared IPAddressConfig view, so both the config model and the status model can
		/// drive the radio buttons and address fields.
		/// </summary>
		private void ApplyIPAddressMode(IPAddressConfig model) {
			byte mode = model.IPConfigMode;
			// A mode other than these three checks no radio button but still disables the address
			// fields.
			switch (mode) {
				case IPConfigMode.FIXED:
					fixedIPRadioButton.Checked = true;
					break;
				case IPConfigMode.BOOTP:
					bootpRadioButton.Checked = true;
					break;
				case IPConfigMode.DHCP:
					dhcpRadioButton.Checked = true;
					break;
			}

			bool isStaticIP = (mode == IPConfigMode.FIXED);
			// An address field is editable only in fixed mode, on a page that is not disabled,
			// with the mode parameter writable and that field's own parameter writable. In DHCP
			// mode, for example, all three fields are disabled.
			bool ipModeEditable = isStaticIP && !_controlsDisabled && ac.CheckEditable(ParamIDs.IpConfigMode);

			ipAddressControl.Enabled = ipModeEditable && ac.CheckEditable(ParamIDs.IpAddress);
			subnetIpAddressControl.Enabled = ipModeEditable && ac.CheckEditable(ParamIDs.SubnetMask);
			gatewayIpAddressControl.Enabled = ipModeEditable && ac.CheckEditable(ParamIDs.Gateway);

			// Outside fixed mode the address fields keep whatever they last showed.
			if (isStaticIP) {
				if (model.IpAddress != null) {
					ipAddressControl.SetAddressBytes(model.IpAddress);
				}
				if (model.SubnetMask != null) {
					subnetIpAddressControl.SetAddressBytes(model.SubnetMask);
				}
				if (model.Gateway != null) {
					gatewayIpAddressControl.SetAddressBytes(model.Gateway);
				}
			}
		}

		/// <summary>
		/// Keeps InitEvents from subscribing twice, which would run every handler twice per change.
		/// </summary>
		private bool bEventsInit = false;
		internal void InitEvents() {
			if (!bEventsInit) {
				bEventsInit = true;

				interfaceNameTextBox.TextChanged += OnInterfaceNameTextBox_TextChanged;
				networkNameTextBox.TextChanged += OnDeviceNameTextBox_TextChanged;
				dhcpRadioButton.CheckedChanged += OnDhcpRadioButton_CheckChanged;
				bootpRadioButton.CheckedChanged += OnBootpRadioButton_CheckChanged;
				fixedIPRadioButton.CheckedChanged += OnFixedIPRadioButton_CheckChanged;
				ipAddressControl.FieldChangedEvent += OnIPAddressControl_FieldChanged;
				subnetIpAddressControl.FieldChangedEvent += OnSubnetIPAddressControl_FieldChanged;
				gatewayIpAddressControl.FieldChangedEvent += OnGatewayIPAddressControl_FieldChanged;
				webServerCheckBox.CheckedChanged += OnWebServerCheckBox_CheckChanged;
				transferRateComboBox.SelectedIndexChanged += OnTransferRateComboBox_SelectedIndexChanged;
				etherNetProtocol.SelectedIndexChanged += OnEtherNetProtocol_SelectedIndexChanged;
			}
		}

		/// <summary>
		/// SelectedItem is null when nothing is selected. In that case the model keeps its previous
		/// value.
		/// </summary>
		private void OnEtherNetProtocol_SelectedIndexChanged(object sender, EventArgs e) {
			if (sender == etherNetProtocol) {
				ExtEnumerationValue<byte> value = etherNetProtocol.SelectedItem as ExtEnumerationValue<byte>;
				if (value != null) {
					_model.EtherNetProtocol = value.Value;
				}
			}
		}

		private void OnTransferRateComboBox_SelectedIndexChanged(object sender, EventArgs e) {
			if (sender == transferRateComboBox) {
				ExtEnumerationValue<byte> value = transferRateComboBox.SelectedItem as ExtEnumerationValue<byte>;
				if (value != null) {
					_model.TransferRate = value.Value;
				}
			}
		}

		private void OnDeviceNameTextBox_TextChanged(object sender, EventArgs e) {
			if (sender == networkNameTextBox) {
				_model.DeviceName = networkNameTextBox.Text;
				CheckDeviceNameLength();
			}
		}

		/// <summary>
		/// CheckedChanged fires on both the radio button losing its check and the one gaining it.
		/// Only the checked one writes, so each mode switch updates the model once and then
		/// reapplies the field states.
		/// </summary>
		private void OnDhcpRadioButton_CheckChanged(object sender, EventArgs e) {
			if (sender == dhcpRadioButton) {
				if (dhcpRadioButton.Checked == true) {
					_model.IPConfigMode = IPConfigMode.DHCP;
					ApplyIPAddressMode(_model);
				}
			}
		}

		private void OnBootpRadioButton_CheckChanged(object sender, EventArgs e) {
			if (sender == bootpRadioButton) {
				if (bootpRadioButton.Checked == true) {
					_model.IPConfigMode = IPConfigMode.BOOTP;
					ApplyIPAddressMode(_model);
				}
			}
		}

		private void OnFixedIPRadioButton_CheckChanged(object sender, EventArgs e) {
			if (sender == fixedIPRadioButton) {
				if (fixedIPRadioButton.Checked == true) {
					_model.IPConfigMode = IPConfigMode.FIXED;
					ApplyIPAddressMode(_model);
				}
			}
		}

		private void OnWebServerCheckBox_CheckChanged(object sender, EventArgs e) {
			if (sender == webServerCheckBox) {
				_model.WebServer = webServerCheckBox.Checked;
			}
		}

		/// <summary>
		/// Each field change copies the control's full address bytes into the model.
		/// </summary>
		private void OnIPAddressControl_FieldChanged(object sender, EventArgs e) {
			if (sender == ipAddressControl) {
				_model.IpAddress = ipAddressControl.GetAddressBytes();
			}
		}

		private void OnSubnetIPAddressControl_FieldChanged(object sender, EventArgs e) {
			if (sender == subnetIpAddressControl) {
				_model.SubnetMask = subnetIpAddressControl.GetAddressBytes();
			}
		}

		private void OnGatewayIPAddressControl_FieldChanged(object sender, EventArgs e) {
			if (sender == gatewayIpAddressControl) {
				_model.Gateway = gatewayIpAddressControl.GetAddressBytes();
			}
		}

		private void OnInterfaceNameTextBox_TextChanged(object sender, EventArgs e) {
			if (sender == interfaceNameTextBox) {
				_model.InterfaceName = interfaceNameTextBox.Text;
				CheckInterfaceNameLength();
			}
		}

		/// <summary>
		/// Checks length first, then a whole-name regex match, then hands the name to
		/// Validator.CheckASCII, whose out string becomes the error. In .NET, \w also matches
		/// non-ASCII letters, so the regex alone does not restrict the character set.
		/// </summary>
		private void CheckInterfaceNameLength() {
			string errString = string.Empty;

			if (_model.InterfaceName != null) {
				if (_model.InterfaceName.Length > _model.MaxInterfaceNameLength) {
					errString = string.Format(Strings.ErrorStringLength, _model.MaxInterfaceNameLength);
				} else if (interfaceNameRex.Match(_model.InterfaceName).Length != _model.InterfaceName.Length) {
					errString = Strings.ErrorInvalidInterfaceName;
				} else {
					Validator.CheckASCII(_model.InterfaceName, out errString);
				}
			}

			// An empty string clears the error icon next to the text box.
			errorProvider.SetError(interfaceNameTextBox, errString);
		}

		/// <summary>
		/// Uses the same check order as the interface name, with the device-name regex and hostname
		/// error text.
		/// </summary>
		private void CheckDeviceNameLength() {
			string errString = string.Empty;

			if (_model.DeviceName.Length > _model.MaxDeviceNameLength) {
				errString = string.Format(Strings.ErrorStringLength, _model.MaxDeviceNameLength);
			} else if (deviceNameRex.Match(_model.DeviceName).Length != _model.DeviceName.Length) {
				errString = Strings.ErrorInvalidHostname;
			} else {
				Validator.CheckASCII(_model.DeviceName, out errString);
			}

			errorProvider.SetError(networkNameTextBox, errString);
		}

		/// <summary>
		/// The components container owns errorProvider and the binding source, so disposing it
		/// releases both.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private System.ComponentModel.IContainer components;
		private GroupBox settingsGroupBox;
		private RadioButton fixedIPRadioButton;
		private RadioButton bootpRadioButton;
		private RadioButton dhcpRadioButton;
		private BindingSource ethernetConfigModelBindingSource;
		private Label gatewayAddressLabel;
		private Label subnetMaskLabel;
		private Label ipAddressLabel;
		private TextBox networkNameTextBox;
		private Label networkNameLabel;
		private ComboBox transferRateComboBox;
		private Label transferRateLabel;
		private CheckBox webServerCheckBox;
		private Label interfaceNameLabel;
		private TextBox interfaceNameTextBox;
		private Panel containerPanel;
		private Panel lowerPanel;
		private Panel interfaceNamePanel;
		private IPAddressControl ipAddressControl;
		private IPAddressControl gatewayIpAddressControl;
		private IPAddressControl subnetIpAddressControl;
		private Label etherNetProtocolLabel;
		private ComboBox etherNetProtocol;
		private ErrorProvider errorProvider;

		/// <summary>
		/// Generated layout code. Texts, positions and some visibility come from the localized
		/// resources, and each address control starts with four zero bytes.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EthernetSettingsPage));
			settingsGroupBox = new GroupBox();
			containerPanel = new Panel();
			lowerPanel = new Panel();
			etherNetProtocolLabel = new Label();
			etherNetProtocol = new ComboBox();
			gatewayIpAddressControl = new IPAddressControl();
			subnetIpAddressControl = new IPAddressControl();
			ipAddressControl = new IPAddressControl();
			networkNameLabel = new Label();
			webServerCheckBox = new CheckBox();
			dhcpRadioButton = new RadioButton();
			networkNameTextBox = new TextBox();
			bootpRadioButton = new RadioButton();
			fixedIPRadioButton = new RadioButton();
			transferRateComboBox = new ComboBox();
			ipAddressLabel = new Label();
			transferRateLabel = new Label();
			subnetMaskLabel = new Label();
			gatewayAddressLabel = new Label();
			interfaceNamePanel = new Panel();
			interfaceNameTextBox = new TextBox();
			interfaceNameLabel = new Label();
			errorProvider = new ErrorProvider(components);
			ethernetConfigModelBindingSource = new BindingSource(components);
			settingsGroupBox.SuspendLayout();
			containerPanel.SuspendLayout();
			lowerPanel.SuspendLayout();
			interfaceNamePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)errorProvider).BeginInit();
			((System.ComponentModel.ISupportInitialize)ethernetConfigModelBindingSource).BeginInit();
			SuspendLayout();
			// 
			// settingsGroupBox
			// 
			resources.ApplyResources(settingsGroupBox, "settingsGroupBox");
			settingsGroupBox.Controls.Add(containerPanel);
			settingsGroupBox.Name = "settingsGroupBox";
			settingsGroupBox.TabStop = false;
			// 
			// containerPanel
			// 
			resources.ApplyResources(containerPanel, "containerPanel");
			containerPanel.Controls.Add(lowerPanel);
			containerPanel.Controls.Add(interfaceNamePanel);
			containerPanel.Name = "containerPanel";
			// 
			// lowerPanel
			// 
			lowerPanel.Controls.Add(etherNetProtocolLabel);
			lowerPanel.Controls.Add(etherNetProtocol);
			lowerPanel.Controls.Add(gatewayIpAddressControl);
			lowerPanel.Controls.Add(subnetIpAddressControl);
			lowerPanel.Controls.Add(ipAddressControl);
			lowerPanel.Controls.Add(networkNameLabel);
			lowerPanel.Controls.Add(webServerCheckBox);
			lowerPanel.Controls.Add(dhcpRadioButton);
			lowerPanel.Controls.Add(networkNameTextBox);
			lowerPanel.Controls.Add(bootpRadioButton);
			lowerPanel.Controls.Add(fixedIPRadioButton);
			lowerPanel.Controls.Add(transferRateComboBox);
			lowerPanel.Controls.Add(ipAddressLabel);
			lowerPanel.Controls.Add(transferRateLabel);
			lowerPanel.Controls.Add(subnetMaskLabel);
			lowerPanel.Controls.Add(gatewayAddressLabel);
			resources.ApplyResources(lowerPanel, "lowerPanel");
			lowerPanel.Name = "lowerPanel";
			// 
			// etherNetProtocolLabel
			// 
			resources.ApplyResources(etherNetProtocolLabel, "etherNetProtocolLabel");
			etherNetProtocolLabel.Name = "etherNetProtocolLabel";
			// 
			// etherNetProtocol
			// 
			etherNetProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
			etherNetProtocol.FormattingEnabled = true;
			resources.ApplyResources(etherNetProtocol, "etherNetProtocol");
			etherNetProtocol.Name = "etherNetProtocol";
			// 
			// gatewayIpAddressControl
			// 
			gatewayIpAddressControl.AddressBytes = new byte[4];
			gatewayIpAddressControl.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(gatewayIpAddressControl, "gatewayIpAddressControl");
			gatewayIpAddressControl.Name = "gatewayIpAddressControl";
			gatewayIpAddressControl.ReadOnly = false;
			// 
			// subnetIpAddressControl
			// 
			subnetIpAddressControl.AddressBytes = new byte[4];
			subnetIpAddressControl.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(subnetIpAddressControl, "subnetIpAddressControl");
			subnetIpAddressControl.Name = "subnetIpAddressControl";
			subnetIpAddressControl.ReadOnly = false;
			// 
			// ipAddressControl
			// 
			ipAddressControl.AddressBytes = new byte[4];
			ipAddressControl.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(ipAddressControl, "ipAddressControl");
			ipAddressControl.Name = "ipAddressControl";
			ipAddressControl.ReadOnly = false;
			// 
			// networkNameLabel
			// 
			resources.ApplyResources(networkNameLabel, "networkNameLabel");
			networkNameLabel.Name = "networkNameLabel";
			// 
			// webServerCheckBox
			// 
			resources.ApplyResources(webServerCheckBox, "webServerCheckBox");
			webServerCheckBox.Name = "webServerCheckBox";
			webServerCheckBox.UseVisualStyleBackColor = true;
			// 
			// dhcpRadioButton
			// 
			resources.ApplyResources(dhcpRadioButton, "dhcpRadioButton");
			dhcpRadioButton.Name = "dhcpRadioButton";
			dhcpRadioButton.TabStop = true;
			dhcpRadioButton.UseVisualStyleBackColor = true;
			// 
			// networkNameTextBox
			// 
			resources.ApplyResources(networkNameTextBox, "networkNameTextBox");
			networkNameTextBox.Name = "networkNameTextBox";
			// 
			// bootpRadioButton
			// 
			resources.ApplyResources(bootpRadioButton, "bootpRadioButton");
			bootpRadioButton.Name = "bootpRadioButton";
			bootpRadioButton.TabStop = true;
			bootpRadioButton.UseVisualStyleBackColor = true;
			// 
			// fixedIPRadioButton
			// 
			resources.ApplyResources(fixedIPRadioButton, "fixedIPRadioButton");
			fixedIPRadioButton.Name = "fixedIPRadioButton";
			fixedIPRadioButton.TabStop = true;
			fixedIPRadioButton.UseVisualStyleBackColor = true;
			// 
			// transferRateComboBox
			// 
			transferRateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			transferRateComboBox.FormattingEnabled = true;
			resources.ApplyResources(transferRateComboBox, "transferRateComboBox");
			transferRateComboBox.Name = "transferRateComboBox";
			// 
			// ipAddressLabel
			// 
			resources.ApplyResources(ipAddressLabel, "ipAddressLabel");
			ipAddressLabel.Name = "ipAddressLabel";
			// 
			// transferRateLabel
			// 
			resources.ApplyResources(transferRateLabel, "transferRateLabel");
			transferRateLabel.Name = "transferRateLabel";
			// 
			// subnetMaskLabel
			// 
			resources.ApplyResources(subnetMaskLabel, "subnetMaskLabel");
			subnetMaskLabel.Name = "subnetMaskLabel";
			// 
			// gatewayAddressLabel
			// 
			resources.ApplyResources(gatewayAddressLabel, "gatewayAddressLabel");
			gatewayAddressLabel.Name = "gatewayAddressLabel";
			// 
			// interfaceNamePanel
			// 
			interfaceNamePanel.Controls.Add(interfaceNameTextBox);
			interfaceNamePanel.Controls.Add(interfaceNameLabel);
			resources.ApplyResources(interfaceNamePanel, "interfaceNamePanel");
			interfaceNamePanel.Name = "interfaceNamePanel";
			// 
			// interfaceNameTextBox
			// 
			resources.ApplyResources(interfaceNameTextBox, "interfaceNameTextBox");
			interfaceNameTextBox.Name = "interfaceNameTextBox";
			// 
			// interfaceNameLabel
			// 
			resources.ApplyResources(interfaceNameLabel, "interfaceNameLabel");
			interfaceNameLabel.Name = "interfaceNameLabel";
			// 
			// errorProvider
			// 
			errorProvider.ContainerControl = this;
			// 
			// ethernetConfigModelBindingSource
			// 
			ethernetConfigModelBindingSource.DataSource = typeof(EthernetConfigModel);
			// 
			// EthernetSettingsPage
			// 
			AutoScaleMode = AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			Controls.Add(settingsGroupBox);
			Name = "EthernetSettingsPage";
			settingsGroupBox.ResumeLayout(false);
			containerPanel.ResumeLayout(false);
			lowerPanel.ResumeLayout(false);
			lowerPanel.PerformLayout();
			interfaceNamePanel.ResumeLayout(false);
			interfaceNamePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)errorProvider).EndInit();
			((System.ComponentModel.ISupportInitialize)ethernetConfigModelBindingSource).EndInit();
			ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Answers whether the host parameter set grants write access to a parameter ID.
		/// </summary>
		internal class AccessCheck {
			private IParameterSet pset;

			internal AccessCheck(IParameterSet pset) {
				this.pset = pset;
			}

			internal bool CheckEditable(ParamIDs id) {
				return CheckEditable(pset.GetParameter((long)id));
			}

			/// <summary>
			/// A parameter that is missing from the set counts as not editable. Otherwise the Write
			/// bit of its access right decides.
			/// </summary>
			private bool CheckEditable(IParameter parameter) {
				return parameter != null && ((parameter.GetAccessRight(false) & AccessRight.Write) == AccessRight.Write);
			}
		}
	}
}
