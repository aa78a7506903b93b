using System.ComponentModel;
using System.Windows.Forms;
using PELTELOR.ElreVia.DeviceObject;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter.Util
{
	/// <summary>
	/// Parametergestützes Datenmodell für die Gerätesteuerungsverbindung
	/// </summary>
	public interface IParameterDataModel : System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Liest die Daten aus den DeviceParameters von dne übergebenen Connector.
		/// </summary>
		void LoadData(IConnector con);

		/// <summary>
		/// Speichert die Daten wieder in den Connector zurück.
		/// </summary>
		void SaveData(IConnector con);

		/// <summary>
		/// Bestimmt, ob das Datenmodell aus einem bestimmten Modell neu geladen werden muss.
		/// </summary>
		bool CheckReload(object sender, ParameterChangedEventArgs e);
	}
}
