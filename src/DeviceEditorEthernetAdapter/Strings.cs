using System.Globalization;
using System.Resources;

namespace PELTELOR.ElreVia.DeviceEditorEthernetAdapter
{
	/// <summary>
	/// The texts of Strings.resx.
	/// </summary>
	internal class Strings
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager(typeof(Strings).FullName, typeof(Strings).Assembly)); }
		}

		internal static CultureInfo Culture { get; set; }

		internal static string ConfiguredParameters { get { return ResourceManager.GetString("ConfiguredParameters", Culture); } }
		internal static string CurrentSettings { get { return ResourceManager.GetString("CurrentSettings", Culture); } }
		internal static string ConfigPageName { get { return ResourceManager.GetString("ConfigPageName", Culture); } }
		internal static string ErrorStringLength { get { return ResourceManager.GetString("ErrorStringLength", Culture); } }
		internal static string ErrorInvalidInterfaceName { get { return ResourceManager.GetString("ErrorInvalidInterfaceName", Culture); } }
		internal static string ErrorInvalidHostname { get { return ResourceManager.GetString("ErrorInvalidHostname", Culture); } }
		internal static string ErrorNonASCII { get { return ResourceManager.GetString("ErrorNonASCII", Culture); } }
		internal static string ErrorReadOnlyNIC { get { return ResourceManager.GetString("ErrorReadOnlyNIC", Culture); } }
		internal static string PromptChangeComSettings { get { return ResourceManager.GetString("PromptChangeComSettings", Culture); } }
	}
}
