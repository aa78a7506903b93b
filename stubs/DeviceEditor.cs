// Stand-in for the ElreVia host: the device-editor plug-in interfaces, with only the members the plug-in and the example host call.
using System;
using System.Drawing;
using System.Windows.Forms;
using PELTELOR.ElreVia.Core.Logging;
using PELTELOR.ElreVia.DeviceObject;

namespace PELTELOR.ElreVia.DeviceEditor
{
	public delegate bool HideParameterDelegate(long parameterId);

	public interface IConnectorEditorFrame
	{
		IConnector GetConnector(int connectorId, bool toModify);
		IDeviceObject GetAssociatedDeviceObject(bool toModify);
		event EventHandler<ParameterChangedEventArgs> ParameterChanged;
	}

	public interface IEditorPage
	{
		string PageName { get; }
		Icon Icon { get; }
		Control Control { get; }
	}

	public interface IEditorPageAppearance { }

	public interface IConnectorEditor
	{
		int ConnectorId { get; set; }
		IConnectorEditorFrame ConnectorEditorFrame { get; set; }
		IEditorPage[] Pages { get; }
		void Reload();
		void Save(bool bCommit);
	}

	public interface IConnectorEditorFactory
	{
		int GetMatch(IDeviceObject deviceObject, IConnector connector);
		IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector, HideParameterDelegate paramFilter);
	}

	public interface IAdapterInfo
	{
		string AdapterName { get; }
		bool AdapterLegacy { get; }
		byte[] GetAdapterMAC();
		byte[] GetAdapterIPAddress();
		byte[] GetAdapterSubnetMask();
		byte[] GetAdapterDefaultGateway();
	}

	public interface INetworkAdapterFactory
	{
		IAdapterInfo GetAdapter(Guid deviceGuid, string configuredAdapter, UserControl owner, out DialogResult dialogResult);
	}

	public interface ILoggerPageFilter
	{
		bool ShowLoggerEntry(ILoggerEntries loggerEntry);
	}

	public interface ILoggerPageFilterFactory
	{
		ILoggerPageFilter CreateLoggerPageFilter(IConnector connector);
	}
}
