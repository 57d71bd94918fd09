using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using RalneFen.Definitions;
using RalneFen.General;

namespace RalneFen.RevitLayer
{
	public partial class baseLess
	{
		/// <summary>
		/// Reads the name and GUID of every parameter in the add-in's shared parameter file
		/// (Global.GetSharedParameterFileName, relative to the configuration folder), in Revit's text
		/// format: lines "PARAM	guid	name	...". Without the file the dictionary stays empty.
		/// </summary>
		public static RevitParameterType GetParameterType(Definition definition)
		{
			return RalneFen.Revit20xx.baseLess.GetParameterType(definition);
		}

		public static FamilyParameter GetFamilyManagerParameter(FamilyManager familyManager, RevitBuiltInParameter builtInParameter)
		{
			return RalneFen.Revit20xx.baseLess.GetFamilyManagerParameter(familyManager, builtInParameter);
		}

		private static void CreateSharedParamDict()
		{
			m_sharedParamDict = new Dictionary<string, Guid>();
			string fileName = Global.GetSharedParameterFileName();
			if (string.IsNullOrEmpty(fileName))
			{
				return;
			}
			if (!Path.IsPathRooted(fileName))
			{
				fileName = Path.Combine(Global.ConfigPath, fileName);
			}
			if (!File.Exists(fileName))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(fileName))
			{
				string[] fields = line.Split('\t');
				Guid guid;
				if (fields.Length > 2 && fields[0] == "PARAM" && Guid.TryParse(fields[1], out guid) && !m_sharedParamDict.ContainsKey(fields[2]))
				{
					m_sharedParamDict.Add(fields[2], guid);
				}
			}
		}
	}
}
