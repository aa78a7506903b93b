/*
 * Reads the plug-in's texts by key from the resource set named after this class in its assembly.
 * The ResourceManager is created on first use and kept in a static field; each property then looks
 * up its key, so the text follows the current UI culture.
 */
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

		/// <summary>
		/// A key missing from the resources gives null rather than an exception.
		/// </summary>
		internal static string ConfiguredParameters { get { return ResourceManager.GetString("ConfiguredParameters"); } }
		internal static string CurrentSettings { get { return ResourceManager.GetString("CurrentSettings"); } }
		internal static string ConfigPageName { get { return ResourceManager.GetString("ConfigPageName"); } }
		internal static string ErrorStringLength { get { return ResourceManager.GetString("ErrorStringLength"); } }
		internal static string ErrorInvalidInterfaceName { get { return ResourceManager.GetString("ErrorInvalidInterfaceName"); } }
		internal static string ErrorInvalidHostname { get { return ResourceManager.GetString("ErrorInvalidHostname"); } }
		internal static string ErrorNonASCII { get { return ResourceManager.GetString("ErrorNonASCII"); } }
		internal static string ErrorReadOnlyNIC { get { return ResourceManager.GetString("ErrorReadOnlyNIC"); } }
		internal static string PromptChangeComSettings { get { return ResourceManager.GetString("PromptChangeComSettings"); } }
	}
}
