/*
 * Tests the system configuration page: its interface name and address controls load from and save
 * to parameters, and the adjust-system-settings checkbox asks first and is gated by access rights
 * and the read-only interface name. A second panel does the same for a redundant partner PLC when
 * the project defines one. Tests load the project, sometimes rewritten, then edit controls, save,
 * and compare host[id] literals. TypeLastByte is shared with the Ethernet page tests.
 */
using System.Linq;
using System.Windows.Forms;
using PELTELOR.ElreVia.Controls.Controls;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter;
using Xunit;

namespace DeviceEditorEthernetAdapter.Tests
{
	public class SystemConfigPageTests
	{
		const string Adjust = "_cBAdjustSystemSettings";

		/// <summary>
		/// Finds an address field nested inside a parameter control, by the path control/field.
		/// </summary>
		static IPAddressControl Address(TestHost host, string control, string field)
		{
			return host.Find<IPAddressControl>(control + "/" + field);
		}

		/// <summary>Types into the fourth field of an IP address control, as a user would.</summary>
		internal static void TypeLastByte(IPAddressControl control, string text)
		{
			control.Controls.OfType<TextBox>().First().Text = text;
		}

		[Fact]
		public void PageShowsAndSavesInterfaceAndAddresses()
		{
			using (var host = new TestHost())
			{
				Assert.Equal("eth0", host.Find<TextBox>("_interfaceNameTextBox").Text);
				Assert.Equal(new byte[] { 192, 168, 0, 10 }, Address(host, "ipParameterControl", "_ipAddressControl").GetAddressBytes());
				Assert.Equal(new byte[] { 192, 168, 0, 1 }, Address(host, "ipParameterControl", "_gatewayControl").GetAddressBytes());
				host.Find<TextBox>("_interfaceNameTextBox").Text = "eth3";
				TypeLastByte(Address(host, "ipParameterControl", "_ipAddressControl"), "77");
				TypeLastByte(Address(host, "ipParameterControl", "_subnetMaskControl"), "128");
				// Saving writes the interface name to both 10 and 12, the edited addresses to 0
				// and 1, an all-zero MAC to 9 and FALSE to 13.
				host.Editor.Save(true);
				Assert.Equal("'eth3'", host[10]);
				Assert.Equal("'eth3'", host[12]);
				Assert.Equal("[192, 168, 0, 77]", host[0]);
				Assert.Equal("[255, 255, 255, 128]", host[1]);
				Assert.Equal("[16#00, 16#00, 16#00, 16#00, 16#00, 16#00]", host[9]);
				Assert.Equal("FALSE", host[13]);
			}
			// Parameter 12, where it exists, names the interface before 10.
			using (var host = new TestHost(t => TestHost.Edit(t, "<parameter id=\"13\"", "<parameter id=\"12\" name=\"NetworkInterfaceName\" type=\"std:WSTRING\" value=\"'eth7'\"/><parameter id=\"13\"")))
				Assert.Equal("eth7", host.Find<TextBox>("_interfaceNameTextBox").Text);
		}

		[Fact]
		public void AdjustingSystemSettingsAsksFirst()
		{
			using (var host = new TestHost())
			{
				var box = host.Find<CheckBox>(Adjust);
				Assert.True(box.Enabled);
				// Messages answers no by default, so the prompt, which names the current
				// interface, unchecks the box again. With Yes it stays checked and saves TRUE.
				// Unchecking then saves FALSE.
				box.Checked = true;
				Assert.Equal(string.Format(Strings.PromptChangeComSettings, "eth0"), host.Messages.Shown.Single());
				Assert.False(box.Checked);
				host.Messages.Answer = PromptResult.Yes;
				box.Checked = true;
				Assert.True(box.Checked);
				host.Editor.Save(true);
				Assert.Equal("TRUE", host[13]);
				box.Checked = false;
				host.Editor.Save(true);
				Assert.Equal("FALSE", host[13]);
			}
		}

		[Fact]
		public void SystemSettingsNeedWritableParameterAndAnotherInterfaceThanTheReadOnlyOne()
		{
			// The box is disabled when ChangeSystemSettings is read-only or parameter 13 is
			// absent.
			using (var host = new TestHost(t => TestHost.Edit(t, "name=\"ChangeSystemSettings\" type=\"std:BOOL\"", "name=\"ChangeSystemSettings\" type=\"std:BOOL\" access=\"Read\"")))
				Assert.False(host.Find<CheckBox>(Adjust).Enabled);
			using (var host = new TestHost(t => TestHost.Edit(t, "<parameter id=\"13\"", "<parameter id=\"12013\"")))
				Assert.False(host.Find<CheckBox>(Adjust).Enabled);
			// The box is also disabled when ReadOnlyNIC equals the current interface, eth0.
			// Forcing it checked shows the read-only NIC error instead of the prompt.
			using (var host = new TestHost(t => TestHost.Edit(t, "name=\"ReadOnlyNIC\" type=\"std:STRING(16)\" access=\"Read\" value=\"''\"", "name=\"ReadOnlyNIC\" type=\"std:STRING(16)\" access=\"Read\" value=\"'eth0'\"")))
			{
				var box = host.Find<CheckBox>(Adjust);
				Assert.False(box.Enabled);
				box.Checked = true;
				Assert.Equal(Strings.ErrorReadOnlyNIC, host.Messages.Shown.Single());
			}
		}

		[Fact]
		public void RedundantPlcPanelShowsWithTheRedundancyObjectAndSavesItsValues()
		{
			using (var host = new TestHost())
			{
				// With a redundancy partner, the panel shows the partner's interface. Saving
				// writes its name to 200, its address to 201 and its gateway to 203.
				Assert.True(host.Find<Panel>("panelRedundanctPLCSettings").Visible);
				Assert.Equal("eth1", host.Find<TextBox>("_interfaceNameTextBoxR").Text);
				host.Find<TextBox>("_interfaceNameTextBoxR").Text = "eth2";
				TypeLastByte(Address(host, "ipParameterControlR", "_ipAddressControl"), "12");
				host.Editor.Save(true);
				Assert.Equal("'eth2'", host[200]);
				Assert.Equal("[192, 168, 0, 12]", host[201]);
				Assert.Equal("[192, 168, 0, 1]", host[203]);
			}
			// Removing the redundancy element hides the panel.
			using (var host = new TestHost(t => TestHost.Edit(t, "<redundancy partner=\"PLC_2\"/>", "")))
				Assert.False(host.Find<Panel>("panelRedundanctPLCSettings").Visible);
			// An absent redundant address stays unwritten.
			using (var host = new TestHost(t => TestHost.Edit(t, "<parameter id=\"201\"", "<parameter id=\"20100\"")))
			{
				// Saving does not create the missing 201, still writes the mask to 202, and shows
				// no message.
				host.Editor.Save(true);
				Assert.Null(host.Connector.Parameters.GetParameter(201));
				Assert.Equal("[255, 255, 255, 0]", host[202]);
				Assert.Empty(host.Messages.Shown);
			}
		}
	}
}
