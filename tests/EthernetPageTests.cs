/*
 * Tests the Ethernet adapter editor: which editor and pages the factory picks, what the settings
 * page shows and writes back, its name checks, and how access rights, address mode and switch
 * parameters enable or hide its controls. Each test builds a TestHost, sometimes with a callback
 * that rewrites the project text before loading. It then finds controls by a slash-separated path
 * under the page name and drives them by setting their properties directly. Values reach the
 * parameters only after Editor.Save(true), so each test saves before comparing host[id] with the
 * IEC literal it expects.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PELTELOR.ElreVia.Controls.Controls;
using PELTELOR.ElreVia.Core.ComponentModel;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.EditorPages;
using PELTELOR.ElreVia.StandIn;
using Xunit;

namespace DeviceEditorEthernetAdapter.Tests
{
	public class EthernetPageTests
	{
		/// <summary>
		/// Path prefix for Find: the page control name, a slash, then the child control name.
		/// </summary>
		const string Settings = "ethernetSettingsPage/";

		/// <summary>
		/// Reads the error the page set for one text box through the page's private errorProvider
		/// field; an empty string means no error. If that field is renamed, GetField returns null
		/// and the lookup throws before any assert runs.
		/// </summary>
		static string ErrorOf(TestHost host, string textBox)
		{
			var page = host.Find<EthernetSettingsPage>("ethernetSettingsPage");
			var provider = (ErrorProvider)typeof(EthernetSettingsPage).GetField("errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
			return provider.GetError(host.Find<TextBox>(Settings + textBox));
		}

		[Fact]
		public void FactoryPicksModuleType111AndTheEditorShowsTheAllowedPages()
		{
			using (var host = new TestHost())
			{
				// Single throws unless exactly one connector editor factory is registered, so this
				// also checks registration. The default connector scores 100.
				IConnectorEditorFactory factory = ComponentModel.Singleton.CreateAll<IConnectorEditorFactory>().Single();
				Assert.Equal(100, factory.GetMatch(host.Connector.Device, host.Connector));
				Assert.IsType<EthernetEditor>(host.Editor);
				// The default project yields both pages in this order.
				Assert.Equal(new[] { typeof(EthernetConfigPage), typeof(EthernetSystemConfigPage) }, host.Editor.Pages.Select(p => p.GetType()));
			}
			// Narrowing the allowedPages attribute to one entry leaves exactly one page.
			using (var host = new TestHost(t => TestHost.Edit(t, "allowedPages=\"EthernetPage EthernetSystemConfigPage\"", "allowedPages=\"EthernetSystemConfigPage\"")))
				Assert.IsType<EthernetSystemConfigPage>(host.Editor.Pages.Single());

			// The same project with moduleType 112: the factory scores it -1 and creates no editor
			// for it.
			Connector other = Project.Load(TestHost.Write(t => TestHost.Edit(t, "moduleType=\"111\"", "moduleType=\"112\""))).Devices.SelectMany(d => d.Connectors).Single();
			var ethernetFactory = new EthernetEditorFactory();
			Assert.Equal(-1, ethernetFactory.GetMatch(other.Device, other));
			Assert.Null(ethernetFactory.Create(other.Device, other, null));
		}

		[Fact]
		public void PageShowsTheConfiguredParametersAndDisablesReadOnlyOnes()
		{
			using (var host = new TestHost())
			{
				Assert.Equal("plc-line1", host.Find<TextBox>(Settings + "networkNameTextBox").Text);
				Assert.Equal("eth0", host.Find<TextBox>(Settings + "interfaceNameTextBox").Text);
				Assert.True(host.Find<RadioButton>(Settings + "fixedIPRadioButton").Checked);
				Assert.Equal(new byte[] { 192, 168, 0, 10 }, host.Find<IPAddressControl>(Settings + "ipAddressControl").GetAddressBytes());
				Assert.Equal(new byte[] { 255, 255, 255, 0 }, host.Find<IPAddressControl>(Settings + "subnetIpAddressControl").GetAddressBytes());
				Assert.Equal("100 MBit/s", host.Find<ComboBox>(Settings + "transferRateComboBox").Text);
				Assert.Equal("EtherNet/IP", host.Find<ComboBox>(Settings + "etherNetProtocol").Text);
				Assert.True(host.Find<CheckBox>(Settings + "webServerCheckBox").Checked);
				// Parameter 6 is read-only while the gateway (2) is writable.
				Assert.False(host.Find<CheckBox>(Settings + "webServerCheckBox").Enabled);
				Assert.True(host.Find<IPAddressControl>(Settings + "gatewayIpAddressControl").Enabled);
				Assert.True(host.Find<TextBox>(Settings + "networkNameTextBox").Enabled);

				// Each change notice of the model names one of its properties.
				var model = new EthernetConfigModel();
				var notices = new System.Collections.Generic.List<string>();
				model.PropertyChanged += (sender, e) => notices.Add(e.PropertyName);
				model.LoadData(host.Connector);
				// Every PropertyChanged name must resolve by reflection to a real property. If
				// LoadData raised no notice at all, Assert.All passes anyway.
				Assert.All(notices, name => Assert.NotNull(typeof(EthernetConfigModel).GetProperty(name)));
			}
		}

		[Fact]
		public void SaveWritesEveryEditBackBySameIds()
		{
			using (var host = new TestHost())
			{
				host.Find<TextBox>(Settings + "networkNameTextBox").Text = "plc-2";
				host.Find<TextBox>(Settings + "interfaceNameTextBox").Text = "eth5";
				SystemConfigPageTests.TypeLastByte(host.Find<IPAddressControl>(Settings + "ipAddressControl"), "99");
				host.Find<ComboBox>(Settings + "transferRateComboBox").SelectedIndex = 3;
				host.Find<ComboBox>(Settings + "etherNetProtocol").SelectedIndex = 2;
				host.Find<RadioButton>(Settings + "dhcpRadioButton").Checked = true;
				// Save writes each control to its parameter id: name 5, interface 10, address 0,
				// mask 1, rate 3, protocol 11, address mode 4. With these edits the selected
				// indexes 3 and 2 come back as "3" and "2", and DHCP stores "2". The unchanged
				// mask and the read-only web server flag (6) keep their values.
				host.Editor.Save(true);
				Assert.Equal("'plc-2'", host[5]);
				Assert.Equal("'eth5'", host[10]);
				Assert.Equal("[192, 168, 0, 99]", host[0]);
				Assert.Equal("[255, 255, 255, 0]", host[1]);
				Assert.Equal("3", host[3]);
				Assert.Equal("2", host[11]);
				Assert.Equal("2", host[4]);
				Assert.Equal("TRUE", host[6]);
			}
		}

		[Fact]
		public void NameChecksShowLengthPatternAndAsciiErrors()
		{
			using (var host = new TestHost())
			{
				var name = host.Find<TextBox>(Settings + "networkNameTextBox");
				// A leading digit fails the hostname pattern. Seventeen characters exceed the
				// limit of 16. "ä" fails the ASCII check. Hyphen, dot and underscore are all
				// allowed.
				name.Text = "1abc";
				Assert.Equal(Strings.ErrorInvalidHostname, ErrorOf(host, "networkNameTextBox"));
				name.Text = new string('a', 17);
				Assert.Equal(string.Format(Strings.ErrorStringLength, 16), ErrorOf(host, "networkNameTextBox"));
				name.Text = "plcä";
				Assert.Equal(Strings.ErrorNonASCII, ErrorOf(host, "networkNameTextBox"));
				name.Text = "plc-2.line_1";
				Assert.Equal("", ErrorOf(host, "networkNameTextBox"));

				var interfaceName = host.Find<TextBox>(Settings + "interfaceNameTextBox");
				// "eth-0-1" is rejected while "eth-1" passes, so the interface name allows only
				// some hyphenated forms.
				interfaceName.Text = "eth-0-1";
				Assert.Equal(Strings.ErrorInvalidInterfaceName, ErrorOf(host, "interfaceNameTextBox"));
				interfaceName.Text = "eth-1";
				Assert.Equal("", ErrorOf(host, "interfaceNameTextBox"));
			}
		}

		[Fact]
		public void AddressFieldsAreEditableOnlyInFixedModeWithWriteAccess()
		{
			// Marks the SubnetMask parameter read-only. The address control is then enabled only
			// in fixed-IP mode, while the mask stays disabled even in that mode.
			using (var host = new TestHost(t => TestHost.Edit(t, "name=\"SubnetMask\" type=\"ARRAY [0..3] OF BYTE\"", "name=\"SubnetMask\" type=\"ARRAY [0..3] OF BYTE\" access=\"Read\"")))
			{
				var ip = host.Find<IPAddressControl>(Settings + "ipAddressControl");
				var mask = host.Find<IPAddressControl>(Settings + "subnetIpAddressControl");
				host.Find<RadioButton>(Settings + "dhcpRadioButton").Checked = true;
				Assert.False(ip.Enabled);
				host.Find<RadioButton>(Settings + "bootpRadioButton").Checked = true;
				Assert.False(ip.Enabled);
				host.Find<RadioButton>(Settings + "fixedIPRadioButton").Checked = true;
				Assert.True(ip.Enabled);
				Assert.False(mask.Enabled);
			}
		}

		[Fact]
		public void SwitchParametersHideInterfaceNameWebServerAndProtocol()
		{
			// Turns both visibility switches to FALSE and renames parameter 11 away, so the
			// protocol parameter is absent. The three dependent controls hide, but the network
			// name stays visible.
			string Edit(string t)
			{
				t = TestHost.Edit(t, "name=\"WebServerVisible\" type=\"std:BOOL\" access=\"Read\" value=\"TRUE\"", "name=\"WebServerVisible\" type=\"std:BOOL\" access=\"Read\" value=\"FALSE\"");
				t = TestHost.Edit(t, "name=\"InterfaceNameVisible\" type=\"std:BOOL\" access=\"Read\" value=\"TRUE\"", "name=\"InterfaceNameVisible\" type=\"std:BOOL\" access=\"Read\" value=\"FALSE\"");
				return TestHost.Edit(t, "<parameter id=\"11\"", "<parameter id=\"12345\"");
			}
			using (var host = new TestHost(Edit))
			{
				Assert.False(host.Find<Panel>(Settings + "interfaceNamePanel").Visible);
				Assert.False(host.Find<CheckBox>(Settings + "webServerCheckBox").Visible);
				Assert.False(host.Find<ComboBox>(Settings + "etherNetProtocol").Visible);
				Assert.True(host.Find<TextBox>(Settings + "networkNameTextBox").Visible);
			}
		}
	}
}
