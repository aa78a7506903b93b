// Example host: loads a device description into the host stand-in, picks the connector editor
// through the plug-in's factories and shows its pages, with Save and Online.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PELTELOR.ElreVia.Core.ComponentModel;
using PELTELOR.ElreVia.Core.Online;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.StandIn;

namespace ExampleHost
{
	/// <summary>
	/// Loads the device description, then shows the editor that the plug-in's factories rank
	/// highest for one of its connectors.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			// The first command-line argument is the description path; without one,
			// DeviceDescription.xml beside the executable is used.
			string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceDescription.xml");
			// The plug-in assembly is loaded by name before the form is built, so it is already in
			// the application domain when the constructor asks the component model for factories.
			Assembly.Load("DeviceEditorEthernetAdapter");
			Application.EnableVisualStyles();
			Application.Run(new MainForm(path));
		}
	}

	class MainForm : Form
	{
		readonly Project _project;
		readonly Connector _connector;
		readonly IConnectorEditor _editor;

		public MainForm(string path)
		{
			Text = "Example host - " + Path.GetFileName(path);
			Size = new System.Drawing.Size(900, 560);
			_project = Host.Start(path, this);
			ComponentModel components = ComponentModel.Singleton;

			foreach (Connector connector in _project.Devices.SelectMany(d => d.Connectors))
			{
				// Every ILoggerPageFilterFactory is asked for a filter for this connector and the
				// first non-null one is used; when all return null, every logger entry is printed.
				ILoggerPageFilter filter = components.CreateAll<ILoggerPageFilterFactory>().Select(f => f.CreateLoggerPageFilter(connector)).FirstOrDefault(f => f != null);
				Console.WriteLine("Logger entries of connector " + connector.Id + (filter == null ? " (no filter):" : " (filtered):"));
				// The component id prints as four hex digits, so 26 gives 16#001A.
				foreach (LoggerEntry entry in _project.LoggerEntries.Where(e => filter == null || filter.ShowLoggerEntry(e)))
					Console.WriteLine("  16#{0:X4} {1}: {2}", entry.CmpID, entry.ErrorID, entry.Text);
			}

			// Every pair of connector and editor factory is ranked by GetMatch, pairs with a
			// negative rank are dropped and the highest rank wins; ranks -1, 2 and 5 pick the pair
			// ranked 5, and ties keep the first pair found.
			var match = (from connector in _project.Devices.SelectMany(d => d.Connectors)
						 from factory in components.CreateAll<IConnectorEditorFactory>()
						 let rank = factory.GetMatch(connector.Device, connector)
						 where rank >= 0
						 orderby rank descending
						 select new { connector, factory }).FirstOrDefault();
			// When no factory ranks any connector at 0 or above, the form is never built.
			if (match == null)
				throw new InvalidOperationException("No connector editor matches a connector of " + path);
			_connector = match.connector;
			_editor = match.factory.Create(_connector.Device, _connector, null);
			// The id and frame are set before the first Reload, and the pages go into tabs only
			// after that load.
			_editor.ConnectorId = _connector.Id;
			_editor.ConnectorEditorFrame = new ConnectorEditorFrame(_connector.Device);
			_editor.Reload();

			var tabs = new TabControl { Dock = DockStyle.Fill };
			foreach (IEditorPage page in _editor.Pages)
			{
				var tab = new TabPage(page.PageName) { AutoScroll = true };
				// Each tab scrolls, so a page control larger than the tab can still be reached.
				page.Control.Location = new System.Drawing.Point(3, 3);
				tab.Controls.Add(page.Control);
				tabs.TabPages.Add(tab);
			}
			// Leaving a page commits the editor and reloads it, so the other page shows what was written.
			tabs.Deselecting += (sender, e) => { _editor.Save(true); _editor.Reload(); };
			// Mono paints no control that its children cover, as the pages are; they re-apply their model
			// when painted, so each control of the shown page is invalidated.
			tabs.Selected += (sender, e) => InvalidateAll(e.TabPage);

			var save = new Button { Text = "Save", Dock = DockStyle.Right };
			// Save commits, reloads, repaints the shown page and prints the connector's parameters
			// so the written values can be checked.
			save.Click += (sender, e) => { _editor.Save(true); _editor.Reload(); InvalidateAll(tabs.SelectedTab); PrintParameters(); };
			var online = new CheckBox { Text = "Online", Dock = DockStyle.Left };
			online.CheckedChanged += (sender, e) =>
			{
				// The resolved service is cast to the concrete OnlineManager; the checkbox logs in
				// to the PLC of the connector's device when checked and logs out when cleared.
				var manager = (OnlineManager)components.Resolve<IOnlineManager5>();
				if (online.Checked)
					manager.Login(_connector.Device.Plc);
				else
					manager.Logout(_connector.Device.Plc);
			};
			var bar = new Panel { Dock = DockStyle.Bottom, Height = 30 };
			bar.Controls.Add(save);
			bar.Controls.Add(online);
			// Docking works from the last-added control back, so the bar takes the bottom strip
			// first and the tabs fill what is left.
			Controls.Add(tabs);
			Controls.Add(bar);
		}

		/// <summary>
		/// Invalidates the control and then, depth first, every control under it.
		/// </summary>
		static void InvalidateAll(Control control)
		{
			control.Invalidate();
			foreach (Control child in control.Controls)
				InvalidateAll(child);
		}

		void PrintParameters()
		{
			Console.WriteLine("Parameters of connector " + _connector.Id + ":");
			// Each parameter id is right-aligned in nine characters, followed by its name and
			// value.
			foreach (Parameter parameter in _connector.Parameters)
				Console.WriteLine("  {0,9} {1} = {2}", parameter.Id, parameter.Name, parameter.Value);
		}
	}
}
