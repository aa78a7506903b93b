/*
 * Connector editor that can show a configuration page and a system configuration page. On the
 * first Reload it reads the connector's AllowedPages to decide which pages to show, registers
 * itself with those pages and unregisters when a page is disposed. Later Reload and Save calls go
 * only to the shown pages. Exceptions are reported as information messages and are not rethrown.
 */
using System;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Online;
using PELTELOR.ElreVia.Core.ComponentModel;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter.EditorPages;
using PELTELOR.ElreVia.DeviceEditor.Util;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter
{
	public class EthernetEditor : AbstractDeviceEditor
	{
		bool _bInit = false;
		bool _showConfigPage = false;
		bool _showSystemConfigPage = false;
		EthernetConfigPage _configPage = new EthernetConfigPage();
		EthernetSystemConfigPage _systemConfigPage = new EthernetSystemConfigPage();

		#region IDeviceEditorDialog Member

		public EthernetEditor()
		{
		}
		public override bool HideGenericEditor
		{
			get { return true; }
		}

		public override IEditorPage[] Pages
		{
			// Keeps only the pages that are enabled, config page first.
			get { return Array.FindAll(new IEditorPage[] { _configPage, _systemConfigPage }, page => page == _configPage ? _showConfigPage : _showSystemConfigPage); }
		}
		public override void Reload()
		{

			try
			{
				// One-time setup that fetches the connector through the frame.
				// ConnectorEditorFrame and ConnectorId must be set before the first Reload. If the
				// connector is not an IConnector6, or it has no AllowedPages, neither page is
				// shown.
				if (!_bInit)
				{
					IConnector6 conn = this.ConnectorEditorFrame.GetConnector(this.ConnectorId, false) as IConnector6;
					_showConfigPage = conn!=null && conn.AllowedPages!=null && Array.Find(conn.AllowedPages, MatchConfigPage)!=null;
					_showSystemConfigPage = conn!=null && conn.AllowedPages!=null && Array.Find(conn.AllowedPages, MatchSystemConfigPage)!=null;
					if (_showConfigPage)
					{
						_configPage.register(this);
						_configPage.Disposed += (object sender, EventArgs args) =>
						{
							_configPage.unregister(this);
						};
					}
					if (_showSystemConfigPage)
					{
						_systemConfigPage.register(this);
						_systemConfigPage.Disposed += (object sender, EventArgs args) =>
						{
							_systemConfigPage.unregister(this);
						};
					}
					// Set only after registration finishes. An exception before this point leaves
					// the flag false, so setup runs again on the next Reload.
					_bInit = true;
				}
				if (_showConfigPage)
					_configPage.Reload();
				if (_showSystemConfigPage)
					_systemConfigPage.Reload();
			}
			catch (Exception ex)
			{
				
				APEnvironment.MessageService.Information(ex.ToString(),"Exception");
			}
		}
		/// <summary>
		/// A page is allowed when one of the connector's page names equals its PageIdentifier.
		/// </summary>
		internal bool MatchConfigPage(string pagename)
		{
			return (pagename == _configPage.PageIdentifier);
		}
		internal bool MatchSystemConfigPage(string pagename)
		{
			return (pagename == _systemConfigPage.PageIdentifier);
		}

		public override void Save(bool bCommit)
		{
			// Calls with bCommit false do nothing.
			if (bCommit)
			{
				try
				{
					if (_showConfigPage)
						_configPage.Save(bCommit);
					if (_showSystemConfigPage)
						_systemConfigPage.Save(bCommit);
				}
				catch (Exception ex)
				{
					APEnvironment.MessageService.Information(ex.ToString(),"Exception");
				}
			}
		}
		#endregion
		/// <summary>
		/// Parameter changes from the frame are ignored by this editor.
		/// </summary>
		protected override void OnParameterChanged(object sender, ParameterChangedEventArgs e)
		{
		}
	}
}
