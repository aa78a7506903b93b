/*
 * Tests the network adapter selection dialog against this machine's real network interfaces.
 * Clicking a select button opens NetworkAdapterForm modally. A WinForms timer, ticking inside that
 * modal loop, finds the visible form and hands it to a callback that inspects the list and closes
 * the form by setting DialogResult. The tests check the list columns, the parameters written on
 * selection, the adjust-settings and legacy paths, service errors, cancel, the column display
 * flags and the partner PLC's button. The expected values depend on Nic.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Adapters;
using PELTELOR.ElreVia.StandIn;
using Xunit;

namespace DeviceEditorEthernetAdapter.Tests
{
	public class NetworkAdapterTests
	{
		/// <summary>An adapter of this machine with an IPv4 address, other than loopback where there is one.</summary>
		static readonly NetworkInterface Nic = NetworkInterface.GetAllNetworkInterfaces()
			.Where(n => n.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork))
			.OrderBy(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback).First();

		static byte[] NicIP { get { return Nic.GetIPProperties().UnicastAddresses.First(a => a.Address.AddressFamily == AddressFamily.InterNetwork).Address.GetAddressBytes(); } }

		/// <summary>
		/// Pads the physical address with six zero bytes and keeps six, so a short or empty address
		/// still yields six pairs. An empty address gives "00:00:00:00:00:00". BitConverter writes
		/// upper-case hex joined by dashes, which become colons.
		/// </summary>
		static string Mac(NetworkInterface nic) { return BitConverter.ToString(nic.GetPhysicalAddress().GetAddressBytes().Concat(new byte[6]).Take(6).ToArray()).Replace('-', ':'); }

		/// <summary>
		/// Converts "00:1A:..." into "[16#00, 16#1A, ...]", the literal form the selection stores
		/// in parameter 9.
		/// </summary>
		static string MacLiteral { get { return "[" + string.Join(", ", Mac(Nic).Split(':').Select(b => "16#" + b)) + "]"; } }

		/// <summary>Runs answer on the adapter dialog once it is open; returns whether it opened.</summary>
		static bool WithDialog(Action<NetworkAdapterForm, ListView> answer, Action open)
		{
			// Tick runs only while a message loop pumps, which is the modal dialog's loop inside
			// open. If no dialog opens, open returns without a tick and opened stays false. The
			// timer stops before answering, so the callback runs once, and the timer is disposed
			// after open returns.
			bool opened = false;
			using (var timer = new Timer { Interval = 20 })
			{
				timer.Tick += (s, e) =>
				{
					NetworkAdapterForm form = Application.OpenForms.OfType<NetworkAdapterForm>().FirstOrDefault(f => f.Visible);
					if (form == null)
						return;
					timer.Stop();
					opened = true;
					answer(form, form.Controls.OfType<ListView>().Single());
				};
				timer.Start();
				open();
			}
			return opened;
		}

		static void Pick(NetworkAdapterForm form, ListView list, string name)
		{
			list.Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
			// Setting DialogResult on a modal form closes it with that result.
			form.DialogResult = DialogResult.OK;
		}

		static void Click(TestHost host, string button)
		{
			host.Find<Button>(button).PerformClick();
		}

		[Fact]
		public void SelectedAdapterOfThePlcGoesIntoThePageAndIsSaved()
		{
			// Presets parameter 10 to this adapter's name before the editor is built, so the
			// dialog opens with that row selected.
			using (var host = new TestHost(beforeEditor: h => h[10] = "'" + Nic.Name + "'"))
			{
				ListViewItem[] rows = null;
				Assert.True(WithDialog((form, list) =>
				{
					rows = list.Items.Cast<ListViewItem>().ToArray();
					Assert.Equal(Nic.Name, list.SelectedItems.Cast<ListViewItem>().Single().Text);
					Pick(form, list, Nic.Name);
				}, () => Click(host, "_selectInterfaceButton")));

				// Rows follow GetAllNetworkInterfaces order. Sub-item 0 holds the name, sub-item 1
				// the dotted IPv4 address and sub-item 4 the MAC.
				Assert.Equal(NetworkInterface.GetAllNetworkInterfaces().Select(n => n.Name + " " + Mac(n)), rows.Select(r => r.SubItems[0].Text + " " + r.SubItems[4].Text));
				Assert.Equal(string.Join(".", NicIP), rows.Single(r => r.Text == Nic.Name).SubItems[1].Text);
				Assert.Equal(Nic.Name, host.Find<TextBox>("_interfaceNameTextBox").Text);
				// Picking writes the name to 12, the adapter's IPv4 address to 0 and the MAC
				// literal to 9.
				Assert.Equal("'" + Nic.Name + "'", host[12]);
				Assert.Equal("[" + string.Join(", ", NicIP) + "]", host[0]);
				Assert.Equal(MacLiteral, host[9]);
			}
		}

		[Fact]
		public void AdjustingSettingsOrALegacyPlcTakesOnlyNameAndMac()
		{
			using (var host = new TestHost(t => TestHost.Edit(t, "value=\"FALSE\"/>", "value=\"TRUE\"/>")))
			{
				Assert.True(host.Find<CheckBox>("_cBAdjustSystemSettings").Checked);
				Assert.True(WithDialog((form, list) => Pick(form, list, Nic.Name), () => Click(host, "_selectInterfaceButton")));
				Assert.Equal("'" + Nic.Name + "'", host[10]);
				Assert.Equal("[192, 168, 0, 10]", host[0]);
				Assert.Equal(MacLiteral, host[9]);
			}
			// The legacy PLC answers 770 to the adapter query; the legacy query lists the adapters.
			using (var host = new TestHost(t => TestHost.Edit(t, "<device name=\"PLC_1\">", "<device name=\"PLC_1\" adapterService=\"legacy\">")))
			{
				Assert.True(WithDialog((form, list) => Pick(form, list, Nic.Name), () => Click(host, "_selectInterfaceButton")));
				Assert.Equal("'" + Nic.Name + "'", host[10]);
				Assert.Equal("[192, 168, 0, 10]", host[0]);
				// The legacy path shows no message.
				Assert.Empty(host.Messages.Shown);
			}
		}

		[Fact]
		public void ServiceErrorsShowTheirTextAndOpenNoDialog()
		{
			// Without the adapter service the click shows its text and opens no dialog. An unknown
			// service error code shows in lower-case hex, "1a2b" for 0x1A2B. Parameter 10 keeps
			// eth0 throughout.
			using (var host = new TestHost(t => TestHost.Edit(t, "<device name=\"PLC_1\">", "<device name=\"PLC_1\" adapterService=\"none\">")))
			{
				Assert.False(WithDialog((form, list) => form.Close(), () => Click(host, "_selectInterfaceButton")));
				Assert.Equal("The device offers no network adapter service.", host.Messages.Shown.Single());
				host.Connector.Device.Plc.ServiceError = 0x1A2B;
				Assert.False(WithDialog((form, list) => form.Close(), () => Click(host, "_selectInterfaceButton")));
				Assert.Equal("Unknown Service-Error: 1a2b", host.Messages.Shown.Last());
				Assert.Equal("'eth0'", host[10]);
			}
		}

		[Fact]
		public void CancelChangesNothingAndColumnsFollowTheDisplayFlags()
		{
			using (var host = new TestHost())
			{
				// Cancel after selecting a row changes neither the text box nor parameters;
				// parameter 12 is never created.
				Assert.True(WithDialog((form, list) => { list.Items[0].Selected = true; form.DialogResult = DialogResult.Cancel; }, () => Click(host, "_selectInterfaceButton")));
				Assert.Equal("eth0", host.Find<TextBox>("_interfaceNameTextBox").Text);
				Assert.Null(host.Connector.Parameters.GetParameter(12));

				// The flags hide columns by zero width. The MAC column is index 4, and the other
				// hidden column is index 2.
				var factory = (NetworkAdapter)APEnvironment.CreateNetworkAdapterFactory();
				factory.DisplayMAC = false;
				factory.DisplaySubnetMask = false;
				int[] widths = null;
				DialogResult result = DialogResult.None;
				IAdapterInfo info = null;
				WithDialog((form, list) => { widths = list.Columns.Cast<ColumnHeader>().Select(c => c.Width).ToArray(); form.DialogResult = DialogResult.OK; },
					() => info = factory.GetAdapter(host.Connector.Device.Plc.MetaObject.ObjectGuid, "no such adapter", null, out result));
				Assert.Equal(new[] { true, true, false, true, false }, widths.Select(w => w > 0));
				// OK without a row gives no adapter.
				Assert.Equal(DialogResult.OK, result);
				Assert.Null(info);
			}
		}

		[Fact]
		public void RedundantSelectAsksThePartnerPlc()
		{
			// Only the partner PLC has the adapter service.
			using (var host = new TestHost(t => TestHost.Edit(t, "<device name=\"PLC_1\">", "<device name=\"PLC_1\" adapterService=\"none\">")))
			{
				// The partner's button writes the partner parameters 200 and 201 and leaves the
				// own interface name (10) unchanged.
				Assert.True(WithDialog((form, list) => Pick(form, list, Nic.Name), () => Click(host, "_selectInterfaceButtonR")));
				Assert.Equal("'" + Nic.Name + "'", host[200]);
				Assert.Equal("[" + string.Join(", ", NicIP) + "]", host[201]);
				Assert.Equal("'eth0'", host[10]);
			}
		}
	}
}
