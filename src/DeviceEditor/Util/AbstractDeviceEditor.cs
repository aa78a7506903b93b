/*
 * Base class for connector editors. It stores a connector id and a parameter filter delegate. When
 * a frame is assigned, it wires the subclass's OnParameterChanged handler to that frame's
 * ParameterChanged event. Subclasses supply the pages and the reload and save behaviour.
 */
using PELTELOR.ElreVia.DeviceObject;

namespace PELTELOR.ElreVia.DeviceEditor.Util
{
	public abstract class AbstractDeviceEditor : IConnectorEditor
	{
		HideParameterDelegate _ParameterDelegate;
		int _ConnectorId;
		#region IBaseDeviceEditor Member

		protected abstract void OnParameterChanged(object sender, ParameterChangedEventArgs e);

		public HideParameterDelegate ParameterDelegate
		{
			get { return this._ParameterDelegate; }
			set { this._ParameterDelegate = value; }
		}
		/// <summary>
		/// Returns null whatever ParameterDelegate currently holds.
		/// </summary>
		public HideParameterDelegate GetParameterFilter()
		{
			return null;
		}
		public int ConnectorId
		{
			get { return this._ConnectorId; }
			set { this._ConnectorId = value; }
		}
		IConnectorEditorFrame _ParentFrame;
		public IConnectorEditorFrame ConnectorEditorFrame
		{
			get { return this._ParentFrame; }
			set
			{
				// The handler is detached from the previous frame before the new one is attached,
				// so a frame switch does not leave the editor receiving events from both frames.
				if (this._ParentFrame != null)
				{
					this._ParentFrame.ParameterChanged -= OnParameterChanged;
				}
				if (value == null)
					return;
				this._ParentFrame = value;
				this._ParentFrame.ParameterChanged += OnParameterChanged;
			}
		}

		public abstract bool HideGenericEditor { get;}

		public abstract IEditorPage[] Pages { get;}

		public abstract void Reload();

		public abstract void Save(bool bCommit);

		#endregion

	}
}
