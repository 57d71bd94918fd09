/*
 * Static helpers wrap Revit API calls behind null-guarded methods, returning null, zero, an empty
 * list or a world axis in place of throwing. Most of the code resolves an element parameter from a
 * string name: the name is first mapped to a shared-parameter Guid through a dictionary, and the
 * Guid lookup is tried on the element. If that gives nothing usable, the helpers fall back to
 * Revit's name lookup and then to a case-insensitive scan of the ordered parameters. The only
 * shared state is the name-to-Guid dictionary, which is filled lazily on the first call to
 * GetGuidForParam.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

using RalneFen.General.Extensions;
using RalneFen.General;
using RalneFen.IO;
using RalneFen.Definitions;

namespace RalneFen.RevitLayer
{
	/*
		This is where revit methods are rewritten to guarantee backwards compatibility through revit releases
	 */
	public partial class baseLess
	{
		/// <summary>
		/// Holds the parameter name to Guid map used by every name-based lookup; null means it has
		/// not been built yet, and GetGuidForParam builds it on first use.
		/// </summary>
		private static Dictionary<string, Guid> m_sharedParamDict;

		/// <summary>
		/// Null gives false instead of throwing; otherwise the result is Revit's own IsValidObject
		/// flag.
		/// </summary>
		public static bool IsValidObject(Element element)
		{
			bool result = false;
			if (element == null)
			{
				return result;
			}
			result = element.IsValidObject;
			return result;
		}

		#region BuildingBlock Revit Version Methods

		/// <summary>
		/// A null face falls back to a world axis: Z for the normal, X and Y for the two face
		/// vectors below.
		/// </summary>
		public static XYZ GetFaceNormal(PlanarFace planarFace)
		{
			if (planarFace == null)
			{
				return XYZ.BasisZ;
			}
			return planarFace.FaceNormal;
		}

		public static XYZ GetFaceXVector(PlanarFace planarFace)
		{
			if (planarFace == null)
			{
				return XYZ.BasisX;
			}
			return planarFace.XVector;
		}

		public static XYZ GetFaceYVector(PlanarFace planarFace)
		{
			if (planarFace == null)
			{
				return XYZ.BasisY;
			}
			return planarFace.YVector;
		}

		public static Plane GetPlane(ReferencePlane referencePlane)
		{
			if (referencePlane == null)
			{
				return null;
			}
			return referencePlane.GetPlane();
		}

		public static Reference GetReference(ReferencePlane referencePlane)
		{
			if (referencePlane == null)
			{
				return null;
			}
			return referencePlane.GetReference();
		}

		public static Plane CreatePlane(XYZ normal, XYZ origin)
		{
			return Plane.CreateByNormalAndOrigin(normal, origin);
		}

		public static Plane CreatePlane(XYZ basisX, XYZ basisY, XYZ origin)
		{
			return Plane.CreateByOriginAndBasis(origin, basisX, basisY);
		}

		/// <summary>
		/// The curves are copied into a list because CurveLoop.Create takes an IList&lt;Curve&gt;,
		/// and the plane of the resulting loop is returned.
		/// </summary>
		public static Plane CreatePlane(Autodesk.Revit.Creation.Application creationApp, CurveArray curveArray)
		{
			if (curveArray == null)
			{
				return null;
			}

			IList<Curve> curveList = new List<Curve>();
			foreach (Curve item in curveArray)
			{
				curveList.Add(item);
			}

			return CurveLoop.Create(curveList).GetPlane();
		}

		public static Plane GetPlaneFromRefPlane(ReferencePlane referencePlane)
		{
			if (referencePlane == null)
			{
				return null;
			}
			return referencePlane.GetPlane();
		}

		/// <summary>
		/// Index 0 is the start of the curve and 1 is its end; the parameter helpers below use the
		/// same convention.
		/// </summary>
		public static XYZ GetCurveStartPoint(Curve curve)
		{
			return GetCurveEndPoint(curve, 0);
		}

		public static XYZ GetCurveEndPoint(Curve curve)
		{
			return GetCurveEndPoint(curve, 1);
		}

		public static XYZ GetCurveEndPoint(Curve curve, int index)
		{
			return curve.GetEndPoint(index);
		}

		public static double GetCurveStartParameter(Curve curve)
		{
			return GetCurveEndParameter(curve, 0);
		}

		public static double GetCurveEndParameter(Curve curve)
		{
			return GetCurveEndParameter(curve, 1);
		}

		public static double GetCurveEndParameter(Curve curve, int index)
		{
			return curve.GetEndParameter(index);
		}

		public static ICollection<ElementId> GetGroupMemberIds(Group group)
		{
			if (group == null)
			{
				return null;
			}
			return group.GetMemberIds();
		}

		/// <summary>
		/// An element outside any group has InvalidElementId as its GroupId and gets null, and the
		/// as cast also gives null if the id resolves to something other than a Group.
		/// </summary>
		public static Group GetGroup(Element element)
		{
			if (element == null)
			{
				return null;
			}
			if (element.GroupId != ElementId.InvalidElementId)
			{
				return element.Document.GetElement(element.GroupId) as Group;
			}
			return null;
		}

		public static int GetFamilySymbolCount(Family family)
		{
			if (family == null)
			{
				return 0;
			}
			return family.GetFamilySymbolIds().Count;
		}

		/// <summary>
		/// Never returns null, only an empty list for a null family, but an entry can be null if an
		/// id does not resolve to a FamilySymbol.
		/// </summary>
		public static IList<FamilySymbol> GetFamilySymbols(Family family)
		{
			IList<FamilySymbol> resultFamSyms = new List<FamilySymbol>();
			if (family == null)
			{
				return resultFamSyms;
			}

			Document doc = family.Document;
			foreach (ElementId symbolID in family.GetFamilySymbolIds())
			{
				resultFamSyms.Add(doc.GetElement(symbolID) as FamilySymbol);
			}

			return resultFamSyms;
		}

		public static Category GetFamilyCategory(Family family)
		{
			if (family == null)
			{
				return null;
			}
			return family.FamilyCategory;
		}

		public static ElementId GetFamilyCategoryID(Family family)
		{
			if (family == null)
			{
				return null;
			}
			return family.FamilyCategoryId;
		}

		/// <summary>
		/// Activate is called only for an inactive symbol, so repeated calls on an already active
		/// symbol change nothing.
		/// </summary>
		public static void ActivateFamilySymbol(FamilySymbol familySymbol)
		{
			if (familySymbol == null)
			{
				return;
			}

			if (!familySymbol.IsActive)
			{
				familySymbol.Activate();
			}
		}

		public static Line CreateUnboundLine(Document doc, XYZ start, XYZ end)
		{
			return Line.CreateUnbound(start, end);
		}

		public static Line CreateBoundLine(Document doc, XYZ start, XYZ end)
		{
			return Line.CreateBound(start, end);
		}

		/// <summary>
		/// Tries the shared Guid first and accepts it only when it has a definition and a value,
		/// read-only or not. It then tries Revit's exact name lookup and finally a case-insensitive
		/// scan.
		/// </summary>
		public static Parameter GetParameter_NameToGuidIfExists(Element element, string name)
		{
			if (element == null || string.IsNullOrEmpty(name))
			{
				return null;
			}

			Guid paramGuid = GetGuidForParam(name);
			if (paramGuid != Guid.Empty)
			{
				Parameter parameterGuid = GetParameter(element, paramGuid);
				if (parameterGuid != null && parameterGuid.Definition != null && parameterGuid.HasValue)
				{
					return parameterGuid;
				}
			}

			Parameter resultParam = null;
			IList<Parameter> parameters = element.GetParameters(name);
			if (parameters == null || parameters.Count == 0)
			{
				resultParam = (from item in GetParameters(element)
							   where item.Definition.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)
							   select item).FirstOrDefault<Parameter>();
				return resultParam;
			}

			resultParam = parameters.FirstOrDefault<Parameter>();
			// With several same-name matches, the one with the largest integer id wins; for ids
			// 100 and 250 the result is 250.
			if (parameters.Count > 1)
			{
				foreach (Parameter item in parameters)
				{
					if (item.Id.IntegerValue > resultParam.Id.IntegerValue)
					{
						resultParam = item;
					}
				}
			}

			return resultParam;
		}

		/// <summary>
		/// Same lookup order as GetParameter_NameToGuidIfExists, but a Guid hit must also be
		/// writable. A name starting with "-" is read as a built-in parameter number instead, so
		/// "-123" becomes (RevitBuiltInParameter)(-123). Text that Convert.ToInt32 cannot parse
		/// throws there.
		/// </summary>
		public static Parameter GetParameter(Element element, string name)
		{
			if (element == null || String.IsNullOrEmpty(name))
			{
				return null;
			}

			if(name.StartsWith("-"))
			{
				return Revit20xx.baseLess.GetParameter(element, (RevitBuiltInParameter) Convert.ToInt32(name));
			}
			else
			{
				Guid paramGuid = GetGuidForParam(name);
				if (paramGuid != Guid.Empty)
				{
					Parameter parameterGuid = GetParameter(element, paramGuid);
					if (parameterGuid != null && parameterGuid.Definition != null && !parameterGuid.IsReadOnly && parameterGuid.HasValue)
					{
						// Under the "nl-NL" language, a Guid hit must also match the definition
						// name exactly; otherwise it falls through to the name lookup below.
						if (!Global.Language.Equals("nl-NL") || parameterGuid.Definition.Name.Equals(name))
						{
							return parameterGuid;
						}
					}
				}

				Parameter resultParam = null;
				IList<Parameter> parameters = element.GetParameters(name);
				// The fallback runs only when GetParameters returns null or no match. It does a
				// case-insensitive scan over the ordered parameters.
				if (parameters == null || parameters.Count == 0)
				{
					resultParam = (from item in GetParameters(element)
								   where item.Definition.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)
								   select item).FirstOrDefault<Parameter>();
					return resultParam;
				}

				// Several exact matches are resolved the same way as above, by keeping the
				// parameter with the highest Id.IntegerValue.
				resultParam = parameters.FirstOrDefault<Parameter>();
				if (parameters.Count > 1)
				{
					foreach (Parameter item in parameters)
					{
						if (item.Id.IntegerValue > resultParam.Id.IntegerValue)
						{
							resultParam = item;
						}
					}
				}
				return resultParam;
			}
		}

		public static Parameter GetParameter(Element element, RevitBuiltInParameter name)
		{
			if (element == null)
			{
				return null;
			}
			return Revit20xx.baseLess.GetParameter(element, name);
		}

		/// <summary>
		/// There is no null guard here; both name-based callers check the element before reaching
		/// this overload.
		/// </summary>
		public static Parameter GetParameter(Element element, Guid paramGuid)
		{
			return element.get_Parameter(paramGuid);
		}

		/// <summary>
		/// Returns an empty list for a null element; otherwise it returns Revit's ordered
		/// parameters, the list the case-insensitive fallbacks scan.
		/// </summary>
		public static IList<Parameter> GetParameters(Element element)
		{
			IList<Parameter> paramList = new List<Parameter>();
			if (element == null)
			{
				return paramList;
			}

			paramList = element.GetOrderedParameters();
			return paramList;
		}

		public static IList<FamilyParameter> GetFamilyParameters(FamilyManager manager)
		{
			IList<FamilyParameter> paramList = new List<FamilyParameter>();
			return manager.GetParameters();
		}

		/// <summary>
		/// Returns null when definitions is missing or the name is empty, and an empty description
		/// is replaced by the name. The options come from the Revit20xx helper before the flags are
		/// set, and the as cast gives null if Revit returns another definition type.
		/// </summary>
		public static ExternalDefinition CreateSharedParamDefinition(Autodesk.Revit.DB.Definitions definitions, string name, string description, RevitParameterType parameterType, bool visible, bool allowUserModify)
		{
			ExternalDefinition externalDefinition = null;
			if (definitions == null || string.IsNullOrEmpty(name))
			{
				return externalDefinition;
			}

			if (string.IsNullOrEmpty(description))
			{
				description = name;
			}

			ExternalDefinitionCreationOptions extDefOptions = Revit20xx.baseLess.CreateExternalDefinitionCreationOptions(name, parameterType);
			extDefOptions.Visible = visible;
			extDefOptions.UserModifiable = allowUserModify;
			extDefOptions.Description = description;
			return definitions.Create(extDefOptions) as ExternalDefinition;
		}

		public static Parameter GetViewUnderLayParameter(View view)
		{
			if (view == null)
			{
				return null;
			}
			return Revit20xx.baseLess.GetParameter(view, RevitBuiltInParameter.VIEWER_UNDERLAY_ORIENTATION);
		}

		/// <summary>
		/// A name missing from the map gives Guid.Empty, which the parameter lookups read as "no
		/// shared parameter" and skip straight to name matching.
		/// </summary>
		public static Guid GetGuidForParam(string paramName)
		{
			if (m_sharedParamDict == null)
			{
				CreateSharedParamDict();
			}
			if (!m_sharedParamDict.ContainsKey(paramName))
			{
				return Guid.Empty;
			}
			return m_sharedParamDict[paramName];
		}

		#endregion
	}
}
