/*
 * Tests library parts outside the pages: the logger filter factory, IOParameterUtil's resizing of
 * the IO assembly sections, DeviceObjectManager's device lookup, and how AbstractDeviceEditor
 * moves its parameter subscription between frames. Two small subclasses count calls to the
 * protected hooks, so the tests can check how often the base class invokes them.
 */
using System;
using System.Linq;
using PELTELOR.ElreVia.Core.ComponentModel;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceEditor.Util;
using PELTELOR.ElreVia.DeviceObject;
using PELTELOR.ElreVia.StandIn;
using Xunit;

namespace DeviceEditorEthernetAdapter.Tests
{
	public class LibraryTests
	{
		/// <summary>
		/// Counts calls to RegisterObjectEvents so the test can check that
		/// OnAllSystemInstancesAvailable triggers it exactly once.
		/// </summary>
		class Devices : DeviceObjectManager
		{
			public int Registered;
			protected override void RegisterObjectEvents() { Registered++; }
		}

		/// <summary>
		/// Counts parameter change notices. Its other members return empty or fixed values, so only
		/// the frame subscription of the base class is under test.
		/// </summary>
		class CountingEditor : AbstractDeviceEditor
		{
			public int Changes;
			protected override void OnParameterChanged(object sender, ParameterChangedEventArgs e) { Changes++; }
			public override bool HideGenericEditor { get { return false; } }
			public override IEditorPage[] Pages { get { return new IEditorPage[0]; } }
			public override void Reload() { }
			public override void Save(bool bCommit) { }
		}

		/// <summary>
		/// Loads a project rewritten by edit and asks the single registered factory for a filter on
		/// its only connector. Single throws if there is not exactly one factory or connector.
		/// </summary>
		static ILoggerPageFilter FilterFor(Func<string, string> edit)
		{
			Connector connector = Project.Load(TestHost.Write(edit)).Devices.SelectMany(d => d.Connectors).Single();
			return ComponentModel.Singleton.CreateAll<ILoggerPageFilterFactory>().Single().CreateLoggerPageFilter(connector);
		}

		[Fact]
		public void LoggerFilterPassesOnlyTheAdaptersOwnEntries()
		{
			using (var host = new TestHost())
			{
				ILoggerPageFilter filter = ComponentModel.Singleton.CreateAll<ILoggerPageFilterFactory>().Single().CreateLoggerPageFilter(host.Connector);
				// Of the project's logger entries, only the one from this adapter passes the
				// filter.
				Assert.Equal(new[] { "Ethernet adapter 3: link up" }, host.Project.LoggerEntries.Where(filter.ShowLoggerEntry).Select(e => e.Text));
			}
			// No filter is built when EventLogger is FALSE, or when it is "1" rather than the
			// literal TRUE.
			Assert.Null(FilterFor(t => TestHost.Edit(t, "name=\"EventLogger\" type=\"std:BOOL\" access=\"Read\" value=\"TRUE\"", "name=\"EventLogger\" type=\"std:BOOL\" access=\"Read\" value=\"FALSE\"")));
			Assert.Null(FilterFor(t => TestHost.Edit(t, "name=\"EventLogger\" type=\"std:BOOL\" access=\"Read\" value=\"TRUE\"", "name=\"EventLogger\" type=\"std:BOOL\" access=\"Read\" value=\"1\"")));
			// Inserts moduleType 112 before allowedPages, then removes the original moduleType 111
			// text. The connector then carries only 112, and no filter is built.
			Assert.Null(FilterFor(t => TestHost.Edit(t, "allowedPages=", "moduleType=\"112\" allowedPages=").Replace("moduleType=\"111\" ", "")));
		}

		[Fact]
		public void IOAssemblySizeGrowsAndShrinksTheSection()
		{
			var set = new ParameterSet();
			// Input channels take ids from 1000 and names I0 upward. Growing from 3 to 5 appends
			// 1003 and 1004. Shrinking to 2 keeps 1000 and 1001. Output then adds 2000 Q0 in its
			// own Output section after them.
			IOParameterUtil.adjustIOAssemblySize(set, 3, ChannelType.Input);
			IOParameterUtil.adjustIOAssemblySize(set, 5, ChannelType.Input);
			Assert.Equal("Input", set.GetTopLevelSections().Single().Name);
			Assert.Equal(new long[] { 1000, 1001, 1002, 1003, 1004 }, set.Cast<Parameter>().Select(p => p.Id));
			Assert.Equal("I4", set.Cast<Parameter>().Last().Name);
			IOParameterUtil.adjustIOAssemblySize(set, 2, ChannelType.Input);
			IOParameterUtil.adjustIOAssemblySize(set, 1, ChannelType.Output);
			Assert.Equal(new[] { "1000 I0", "1001 I1", "2000 Q0" }, set.Cast<Parameter>().Select(p => p.Id + " " + p.Name));
			Assert.Equal("Output", set.Cast<Parameter>().Last().Section.Name);
		}

		[Fact]
		public void DeviceObjectManagerResolvesOnlyDevices()
		{
			using (var host = new TestHost())
			{
				var devices = new Devices();
				devices.OnAllSystemInstancesAvailable();
				Assert.Equal(1, devices.Registered);
				IMetaObject device = host.Connector.Device.MetaObject;
				// The device resolves by project handle and object guid. The PLC's other
				// sub-object, the redundancy object, resolves to null.
				Assert.Same(host.Connector.Device, DeviceObjectManager.GetDevice(new ObjectEventArgs(device.ProjectHandle, device.ObjectGuid)));
				Guid redundancy = host.Connector.Device.Plc.MetaObject.SubObjectGuids.Single(g => g != device.ObjectGuid);
				Assert.Null(DeviceObjectManager.GetDevice(new ObjectEventArgs(device.ProjectHandle, redundancy)));
			}
		}

		[Fact]
		public void EditorMovesItsSubscriptionToTheNextFrame()
		{
			using (var host = new TestHost())
			{
				var editor = new CountingEditor();
				// Assigning a second frame moves the subscription, so one parameter change counts
				// once. After assigning null, changes count no more, yet the getter still returns
				// the last frame.
				editor.ConnectorEditorFrame = new ConnectorEditorFrame(host.Connector.Device);
				var next = new ConnectorEditorFrame(host.Connector.Device);
				editor.ConnectorEditorFrame = next;
				host[5] = "'x'";
				Assert.Equal(1, editor.Changes);
				editor.ConnectorEditorFrame = null;
				host[5] = "'y'";
				Assert.Equal(1, editor.Changes);
				Assert.Same(next, editor.ConnectorEditorFrame);
			}
		}
	}
}
