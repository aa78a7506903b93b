using System;
using PELTELOR.ElreVia.DeviceEditor;
using PELTELOR.ElreVia.DeviceEditor.Util;
using PELTELOR.ElreVia.DeviceObject;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	/// <summary>
	/// Loads a page's model from the editor's connector and saves it back; reloads it when a
	/// parameter of the frame changes and the model asks for it.
	/// </summary>
	internal class UpdateHandler : IDisposable
	{
		private AbstractDeviceEditor _editor;
		private IParameterDataModel _model;
		private IConnectorEditorFrame _frame;
		private bool _saving;

		public UpdateHandler(AbstractDeviceEditor editor, IParameterDataModel model)
		{
			_editor = editor;
			_model = model;
			_frame = editor.ConnectorEditorFrame;
			_frame.ParameterChanged += OnParameterChanged;
		}

		private IConnector Connector
		{
			get { return _editor.ConnectorEditorFrame.GetConnector(_editor.ConnectorId, false); }
		}

		public void Reload()
		{
			_model.LoadData(Connector);
		}

		public void Save(bool bCommit)
		{
			// The model's own writes raise ParameterChanged; a reload then would drop the values
			// not written yet.
			_saving = true;
			try
			{
				_model.SaveData(Connector);
			}
			finally
			{
				_saving = false;
			}
		}

		private void OnParameterChanged(object sender, ParameterChangedEventArgs e)
		{
			if (!_saving && _model.CheckReload(sender, e))
				Reload();
		}

		public void Dispose()
		{
			_frame.ParameterChanged -= OnParameterChanged;
		}
	}
}
