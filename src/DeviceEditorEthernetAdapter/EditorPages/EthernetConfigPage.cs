/*
 * Hosts three child panels in one editor page: a configuration panel that is always shown, and a
 * status panel and an info panel that appear only while the device is monitored online. register
 * builds a config model, lets an update handler fill it from the editor and binds the config panel
 * to it. When the host parameter set enables the online status screen, register also builds a
 * status model whose watchpoints are created and removed as a watchpoint monitor starts and stops.
 * Reload and Save forward to the update handler, and unregister disposes it and stops the monitor,
 * so register must run before any of them.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Drawing;

using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.Core.OnlineHelp;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.EditorPages
{
	[AssociatedOnlineHelpTopic("core_Ethernet_Adapter_Configuration_Editor.chm::/_enad_edt_general.htm")]
	[AssociatedOnlineHelpTopic("core_Ethernet_Adapter_Configuration_Editor.chm::/Ethernet_Configuration.htm")]
	[AssociatedOnlineHelpTopic("core.DeviceEditorEthernetAdapter.editor.chm::/Ethernet_Configuration.htm")]
	public class EthernetConfigPage : UserControl, IEditorPage, IEditorPageAppearance
	{
		#region variables

		private EthernetConfigModel configModel;
		private EthernetStatusModel statusModel;
		private WatchpointMonitor watchpointMonitor;
		private UpdateHandler updateHandler;
		private bool _onlineStatusScreenEnabled;

		private IContainer components;
		private EthernetSettingsPage ethernetSettingsPage;
		private EthernetSettingsPage ethernetStatusPage;
		private EthernetInfoPage ethernetInfoPage;

		#endregion

		#region constructor

		public EthernetConfigPage()
		{
			InitializeComponent();

			ConfigPage.PageTitle = Strings.ConfiguredParameters;
			StatusPage.PageTitle = Strings.CurrentSettings;
			// The status panel shows current values only, so its inputs are disabled from
			// construction on, before register runs.
			ethernetStatusPage.disableControls();
		}

		#endregion

		#region IEditorPage Members

		public string PageName
		{
			get { return Strings.ConfigPageName; }
		}

		public Icon Icon
		{
			get { return null; }
		}

		public Control Control
		{
			get { return this; }
		}

		public string PageIdentifier
		{
			get { return "EthernetPage"; }
		}

		#endregion

		#region IEditorPageAppearance Members

		public EthernetSettingsPage ConfigPage
		{
			get { return ethernetSettingsPage; }
		}

		public EthernetSettingsPage StatusPage
		{
			get { return ethernetStatusPage; }
		}

		public EthernetInfoPage InfoPage
		{
			get { return ethernetInfoPage; }
		}

		public void register(EthernetEditor editor)
		{

			// This connector is used for setup only; the monitor's start handler looks the
			// connector up again and checks it for a host before creating watchpoints.
			IConnector connector = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, false);

			// Both online panels stay hidden until the monitor reports a start, even when the
			// online screen is enabled.
			StatusPage.Visible = false;
			InfoPage.Visible = false;

			configModel = new EthernetConfigModel();
			updateHandler = new UpdateHandler(editor, configModel);
			// Reload runs before the panel is configured and bound, so ApplyModel below reads the
			// model after the handler has loaded it.
			updateHandler.Reload();

			ConfigPage.ConfigureComponents(connector);
			ConfigPage.ApplyModel(configModel);

			// Every repaint of the config panel copies the model into it again, in addition to the
			// property-change subscription below.
			ConfigPage.Paint += delegate(object sender, PaintEventArgs args)
			{
				ConfigPage.ApplyModel(configModel);
			};

			configModel.PropertyChanged += ConfigPage.Model_PropertyChanged;

			// parameter checking onlinedata visibility
			var paramSetAdapter = new ParameterSetAdapter(connector.HostParameterSet as IParameterSet2);
			// The flag is kept in a field because unregister depends on it: watchpointMonitor is
			// created only when this is true.
			_onlineStatusScreenEnabled = paramSetAdapter.ReadBool((long)OnlineParamIDs.OnlineStatusScreenEnabled).BooleanValue;
			
			if (_onlineStatusScreenEnabled)
			{
				StatusPage.disableControls();
				StatusPage.ConfigureComponents(connector);
				InfoPage.ConfigureComponents(connector);

				statusModel = new EthernetStatusModel();

				// setting up the watchpointmonitor
				IDeviceObject device = connector.GetDeviceObject();
				watchpointMonitor = new WatchpointMonitor(device.MetaObject.ProjectHandle, device.MetaObject.ObjectGuid);
				watchpointMonitor.StartMonitoring += delegate(object sender, EventArgs args)
				{
					IConnector3 connectorToMonitor = editor.ConnectorEditorFrame.GetConnector(editor.ConnectorId, false) as IConnector3;
					// Watchpoints are created only when the connector is an IConnector3 with a
					// host; otherwise both online panels stay hidden.
					if (connectorToMonitor != null && connectorToMonitor.GetHost() != null)
					{
						statusModel.CreateWatchpoints(connectorToMonitor);
						StatusPage.Visible = true;
						InfoPage.Visible = true;
					}
				};

				watchpointMonitor.StopMonitoring += delegate(object sender, EventArgs args)
				{
					statusModel.RemoveWatchpoints();
					StatusPage.Visible = false;
					InfoPage.Visible = false;
				};

				statusModel.PropertyChanged += StatusPage.Model_PropertyChanged;
				statusModel.PropertyChanged += InfoPage.Model_PropertyChanged;

				watchpointMonitor.Start();
			}

			// InitEvents runs last, after the model has been applied and any online parts have
			// been set up.
			ConfigPage.InitEvents();
		}

		public void unregister(EthernetEditor editor)
		{
			// updateHandler is assigned only in register, so unregister must follow a register
			// call.
			updateHandler.Dispose();
			if (_onlineStatusScreenEnabled)
				watchpointMonitor.Stop();
		}

		public void Reload()
		{
			updateHandler.Reload();
		}

		public void Save(bool bCommit)
		{
			updateHandler.Save(bCommit);
		}

		#endregion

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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EthernetConfigPage));
			ethernetInfoPage = new EthernetInfoPage();
			ethernetStatusPage = new EthernetSettingsPage();
			ethernetSettingsPage = new EthernetSettingsPage();
			this.SuspendLayout();
			// 
			// ethernetInfoPage
			// 
			resources.ApplyResources(ethernetInfoPage, "ethernetInfoPage");
			ethernetInfoPage.Name = "ethernetInfoPage";
			// 
			// ethernetStatusPage
			// 
			resources.ApplyResources(ethernetStatusPage, "ethernetStatusPage");
			ethernetStatusPage.Name = "ethernetStatusPage";
			ethernetStatusPage.PageTitle = "Current Settings";
			// 
			// ethernetSettingsPage
			// 
			resources.ApplyResources(ethernetSettingsPage, "ethernetSettingsPage");
			ethernetSettingsPage.Name = "ethernetSettingsPage";
			ethernetSettingsPage.PageTitle = "Configured Parameters";
			// 
			// EthernetConfigPage
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.Controls.Add(ethernetInfoPage);
			this.Controls.Add(ethernetStatusPage);
			this.Controls.Add(ethernetSettingsPage);
			this.Name = "EthernetConfigPage";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
