using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.ComponentModel;
using PELTELOR.ElreVia.Core.Online;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceEditorEthernetAdapter;
using PELTELOR.ElreVia.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DeviceEditorEthernetAdapter.Tests
{
	/// <summary>Answers prompts as told and records every message.</summary>
	class RecordingMessages : IMessageServiceWithKeys
	{
		/// <summary>
		/// Returned by every Prompt call, so a test sets it before triggering a prompt.
		/// </summary>
		public PromptResult Answer = PromptResult.No;
		public List<string> Shown = new List<string>();
		public void Error(string message, string key, params object[] args) { Shown.Add(message); }
		public void Information(string message, string key, params object[] args) { Shown.Add(message); }
		public PromptResult Prompt(string message, PromptChoice choice, PromptResult defaultResult, string key, params object[] args) { Shown.Add(message); return Answer; }
	}

	/// <summary>
	/// The shipped device description (optionally edited) in the host stand-in, with the editor
	/// made by the plug-in's factory and its pages on a shown form, as the example host does it.
	/// </summary>
	sealed class TestHost : IDisposable
	{
		public static readonly string Description = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceDescription.xml");
		public readonly Project Project;
		public readonly Connector Connector;
		public readonly IConnectorEditor Editor;
		public readonly Form Form = new Form();
		public readonly RecordingMessages Messages = new RecordingMessages();

		public TestHost(Func<string, string> edit = null, Action<TestHost> beforeEditor = null)
		{
			Project = Host.Start(edit == null ? Description : Write(edit), Form);
			ComponentModel.Singleton.Register<IMessageServiceWithKeys>(Messages);
			// Single throws unless all devices together have exactly one connector.
			Connector = Project.Devices.SelectMany(d => d.Connectors).Single();
			// Changes made here are in place before the editor's first Reload.
			beforeEditor?.Invoke(this);
			// Single fails the setup if no factory, or more than one, is registered.
			IConnectorEditorFactory factory = ComponentModel.Singleton.CreateAll<IConnectorEditorFactory>().Single();
			Editor = factory.Create(Connector.Device, Connector, null);
			Editor.ConnectorId = Connector.Id;
			Editor.ConnectorEditorFrame = new ConnectorEditorFrame(Connector.Device);
			Editor.Reload();
			Form.Size = new System.Drawing.Size(1400, 900);
			// Running left edge: pages 600 and 500 wide go at x 0 and 600.
			int x = 0;
			foreach (IEditorPage page in Editor.Pages)
			{
				page.Control.Left = x;
				x += page.Control.Width;
				Form.Controls.Add(page.Control);
			}
			Form.Show();
			// Processes pending window messages so the shown controls exist before a test acts on
			// them.
			Application.DoEvents();
		}

		public OnlineManager Online { get { return (OnlineManager)ComponentModel.Singleton.Resolve<IOnlineManager5>(); } }

		public string this[long id]
		{
			// An unknown id yields null instead of throwing.
			get { return Connector.Parameters.GetParameter(id)?.Value; }
			set { ((Parameter)Connector.Parameters.GetParameter(id)).Value = value; }
		}

		/// <summary>A control by its designer names, such as "ethernetSettingsPage/networkNameTextBox".</summary>
		public T Find<T>(string path) where T : Control
		{
			Control control = Form;
			foreach (string name in path.Split('/'))
				control = control.Controls.Find(name, true).First();
			return (T)control;
		}

		/// <summary>The shipped description, edited, in a file of its own.</summary>
		public static string Write(Func<string, string> edit)
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, edit(File.ReadAllText(Description)));
			return path;
		}

		public static string Edit(string text, string from, string to)
		{
			// Fails the test when the text to replace is absent, so an outdated edit cannot
			// silently change nothing.
			Assert.Contains(from, text);
			return text.Replace(from, to);
		}

		public void Dispose()
		{
			Form.Dispose();
		}
	}
}
