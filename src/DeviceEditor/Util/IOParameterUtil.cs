/*
 * Resizes the parameter list of the top-level "Input" or "Output" section of a parameter set to a
 * requested count, creating the section if it is missing. New parameters are appended after the
 * existing ones with consecutive names and ids. Surplus parameters are removed from the end of the
 * list found in that section.
 */
using System.Collections.Generic;

namespace PELTELOR.ElreVia.DeviceEditor.Util
{
	using PELTELOR.ElreVia.DeviceObject;

	public class IOParameterUtil
	{
		/// <summary>
		/// Example for Input: the section holds 3 parameters and size is 5, so diff is -2. This
		/// adds I3 and I4 with ids 1003 and 1004. With size 1, diff is 2, so list[2] and then
		/// list[1] are removed. When size equals the count, nothing changes.
		/// </summary>
		public static void adjustIOAssemblySize(IParameterSet2 pset, int size, ChannelType channelType)
		{
			string stName = channelType == ChannelType.Input ? "Input" : "Output";
			string stMarker = channelType == ChannelType.Input ? "I" : "Q";
			int offset = channelType == ChannelType.Input ? 1000 : 2000;
			IStringTable table = pset.StringTable;
			IParameterSection section = findSection(pset, stName);
			if (section==null)
				section = createSection(pset, stName, "");
			List<IParameter> list = findParamsBySection(pset, section);
			int diff = list.Count-size ; //positiver Wert: mehrere freie Adressen , negativer Wert: Überlauf
			if (diff<0) //mehr I/O-Adressen werden benötigt
			{
				for (int i=0;i<-diff;i++)
				{
					// Numbering continues after the existing count, so the marker and the id
					// offset (1000 for inputs, 2000 for outputs) follow the position in the
					// section.
					int changedId =list.Count+ i ;
					IStringRef name = table.CreateStringRef("","", stMarker + changedId.ToString());
					IStringRef unit = table.CreateStringRef("","","");
					int id = offset + changedId;
					pset.AddParameter(id,name,unit,AccessRight.ReadWrite,AccessRight.ReadWrite,channelType,"localTypes:TBitFieldWord",section);

				}
				return;
			}
			if (diff>0) //weniger I/O-Adressen werden benötigt
			{
				for (int i=0;i<diff;i++)
				{
					int index = list.Count-i-1; //letzte Bloecke werden geloescht
					if (index<0)
						break ;
					IParameter par = list[index];
					pset.RemoveParameter(par.Id);
				}
			}
		}
		#region private functions
		/// <summary>
		/// Matches by section reference and keeps the enumeration order of the parameter set. The
		/// removal step in adjustIOAssemblySize depends on that order.
		/// </summary>
		static List<IParameter> findParamsBySection(IParameterSet2 pset, IParameterSection section)
		{
			List<IParameter> foundParams = new List<IParameter>();
			foreach (object o in pset)
			{
				IParameter par = o as IParameter;
				if (par!=null)
					if (par.Section==section)
						foundParams.Add(par);
			}
			return foundParams;
		}
		/// <summary>
		/// Searches only top-level sections and returns the first one whose name matches. A null
		/// set gives null.
		/// </summary>
		static IParameterSection findSection(IParameterSet2 pset, string stName)
		{
			if (pset!=null)
			{
				IParameterSection[] arSections = pset.GetTopLevelSections();
				foreach (IParameterSection section in arSections)
				{
				    if (section.Name == stName)
						return section;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns null when pset is null. Otherwise the name and description are stored as string
		/// refs in the set's string table.
		/// </summary>
		static IParameterSection createSection(IParameterSet2 pset, string name, string description)
		{
			IParameterSection section = null;
			if (pset!=null)
			{
				IStringTable table = pset.StringTable;
				section = pset.AddParameterSection(table.CreateStringRef("","",name), table.CreateStringRef("","",description), -1);
			}
			return section;
		}
		#endregion
	}
}
