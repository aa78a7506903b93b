/*
 * Tests the online status and info pages. They show only while the PLC is logged in, fill from the
 * parameters' online values, refresh when an online value changes, and register watches on the
 * online manager. host.Online logs the PLC in and out and counts the registered watches. Logout
 * and disposing the host both bring that count back to zero.
 */
using System.Linq;
using System.Windows.Forms;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.EditorPages;
using PELTELOR.ElreVia.StandIn;
using Xunit;

namespace DeviceEditorEthernetAdapter.Tests
{
	public class OnlineTests
	{
		const string Status = "ethernetStatusPage/", Info = "ethernetInfoPage/";

		/// <summary>
		/// Parses the id and sets that parameter's OnlineValue. The cast throws if the parameter is
		/// absent.
		/// </summary>
		static void SetOnline(TestHost host, string id, string value)
		{
			((Parameter)host.Connector.Parameters.GetParameter(long.Parse(id))).OnlineValue = value;
		}

		[Fact]
		public void OnlinePlcShowsCurrentSettingsAndAdapterStatus()
		{
			using (var host = new TestHost())
			{
				var statusPage = host.Find<EthernetSettingsPage>("ethernetStatusPage");
				var infoPage = host.Find<EthernetInfoPage>("ethernetInfoPage");
				Assert.False(statusPage.Visible || infoPage.Visible);
				host.Online.Login(host.Connector.Device.Plc);
				Assert.True(statusPage.Visible && infoPage.Visible);
				Assert.Equal("Current Settings", statusPage.PageTitle);
				Assert.Equal("plc-line1", host.Find<TextBox>(Status + "networkNameTextBox").Text);
				Assert.Equal("eth0", host.Find<TextBox>(Status + "interfaceNameTextBox").Text);
				Assert.Equal("100 MBit/s", host.Find<ComboBox>(Status + "transferRateComboBox").Text);
				Assert.Equal("EtherNet/IP", host.Find<ComboBox>(Status + "etherNetProtocol").Text);
				Assert.Equal("00:1A:2B:3C:4D:5E", host.Find<TextBox>(Info + "macTextBox").Text);
				Assert.Equal("Connected", host.Find<TextBox>(Info + "networkStatusTextBox").Text);
				Assert.Equal("Operational", host.Find<TextBox>(Info + "moduleStatusTextBox").Text);
				Assert.True(host.Find<TextBox>(Status + "networkNameTextBox").ReadOnly);

				// A new online value refreshes the text box, with the string quotes stripped.
				SetOnline(host, "105", "'plc-moved'");
				Assert.Equal("plc-moved", host.Find<TextBox>(Status + "networkNameTextBox").Text);
				// A short MAC and a status outside the enumeration show as zeros and no text.
				SetOnline(host, "109", "[16#01, 16#02]");
				SetOnline(host, "108", "9");
				Assert.Equal("00:00:00:00:00:00", host.Find<TextBox>(Info + "macTextBox").Text);
				Assert.Equal("", host.Find<TextBox>(Info + "moduleStatusTextBox").Text);

				host.Online.Logout(host.Connector.Device.Plc);
				Assert.False(statusPage.Visible || infoPage.Visible);
				// Logout hides both pages and removes every watch.
				Assert.Equal(0, host.Online.WatchCount);
			}
		}

		[Fact]
		public void MonitorStartsOnAnOnlinePlcAndStopRemovesTheWatches()
		{
			OnlineManager online = null;
			// Logging in before the editor exists makes it start monitoring at creation with 12
			// watches. Disposing the host removes them.
			using (var host = new TestHost(beforeEditor: h => h.Online.Login(h.Connector.Device.Plc)))
			{
				online = host.Online;
				Assert.True(host.Find<EthernetInfoPage>("ethernetInfoPage").Visible);
				Assert.Equal(12, online.WatchCount);
			}
			Assert.Equal(0, online.WatchCount);
			// Without parameter 111 there is no protocol watch.
			using (var host = new TestHost(t => TestHost.Edit(t, "<parameter id=\"111\"", "<parameter id=\"11100\""), h => h.Online.Login(h.Connector.Device.Plc)))
				Assert.Equal(11, host.Online.WatchCount);
		}

		[Fact]
		public void OnlineStatusScreenNeedsItsSwitch()
		{
			// With OnlineStatusScreenEnabled FALSE, login neither shows the status page nor adds
			// watches.
			using (var host = new TestHost(t => TestHost.Edit(t, "name=\"OnlineStatusScreenEnabled\" type=\"std:BOOL\" access=\"Read\" value=\"TRUE\"", "name=\"OnlineStatusScreenEnabled\" type=\"std:BOOL\" access=\"Read\" value=\"FALSE\"")))
			{
				host.Online.Login(host.Connector.Device.Plc);
				Assert.False(host.Find<EthernetSettingsPage>("ethernetStatusPage").Visible);
				Assert.Equal(0, host.Online.WatchCount);
			}
		}
	}
}
