using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using RalneFen.Definitions;
using View = Autodesk.Revit.DB.View;
using Application = Autodesk.Revit.ApplicationServices.Application;
namespace RalneFen.RevitLayer
{
	public partial class baseLess
	{
		/// <summary>
		/// Returns an empty list for a null sheet. An entry can be null where a placed id does not
		/// resolve to a View, because of the "as" cast.
		/// </summary>
		public static IList<View> GetAllViews(ViewSheet viewSheet)
		{
			// usar GetAllPlacedViews (Find in Revit API)
			IList<View> returnViews = new List<View>();
			if(viewSheet == null) return returnViews;

			ICollection<ElementId> placedViews = viewSheet.GetAllPlacedViews();

			foreach(ElementId id in placedViews)
			{
				returnViews.Add(viewSheet.Document.GetElement(id) as View);
			}

			return returnViews;
		}

		/// <summary>
		/// Returns the first 3D view that is not a template and whose name does not end with the
		/// digits of its own element id. Which view that is depends on collector order. Returns
		/// null when no view passes.
		/// </summary>
		public static View3D Get3dView(Document doc)
		{
			foreach(View3D v3 in new FilteredElementCollector(doc).OfClass(typeof(View3D)))
			{
				if(!v3.IsTemplate)
				{
					// Views whose name ends in their own id number are passed over, so a
					// user-named view is preferred.
					if(!v3.Name.EndsWith(v3.Id.IntegerValue.ToString()))
					{
						return v3;
					}
				}
			}

			return null;
		}

		public static void IsolateElementIds(View view, IList<ElementId> elementIds)
		{
			if(view == null || elementIds == null) return;

			view.IsolateElementsTemporary(elementIds);
		}

		/// <summary>
		/// Hides everything in the view except the given ids. It does this by putting all other
		/// non-type elements into a new selection filter and switching that filter off. This
		/// modifies the document, so it needs an open transaction. The returned filter id is what
		/// RemoveViewFilter takes to undo it. InvalidElementId comes back when the view or ids are
		/// null.
		/// </summary>
		public static ElementId ShowOnlyElementIds(View view, ICollection<ElementId> elementIds)
		{
			ElementId filterId = ElementId.InvalidElementId;

			if(view == null || elementIds == null) return filterId;

			// Get all elements
			ICollection<ElementId> unShownIds = new FilteredElementCollector(view.Document, view.Id)
			                                    .WhereElementIsNotElementType()
			                                    .ToElementIds();

			// Ids that are not in the view are simply not found by Remove, so passing them is
			// harmless.
			foreach(ElementId id in elementIds)
			{
				unShownIds.Remove(id);
			}

			// A new GUID as the filter name means the name never clashes with an existing filter,
			// even on repeated calls.
			SelectionFilterElement sfe = SelectionFilterElement.Create(view.Document, Guid.NewGuid().ToString());
			sfe.SetElementIds(unShownIds);

			filterId = sfe.Id;

			view.AddFilter(filterId);
			view.SetFilterVisibility(filterId, false);

			return filterId;
		}

		public static void RemoveViewFilter(View view, ElementId filterId)
		{
			// InvalidElementId is what ShowOnlyElementIds returns on null input, so that result
			// can be passed back here without a check.
			if(view == null || filterId == ElementId.InvalidElementId) return;

			// Remove filter only if it is applied to the current view
			if(view.IsFilterApplied(filterId)) view.RemoveFilter(filterId);
		}

		public static void RemoveViewFilters(View view)
		{
			if(view == null) return;

			// Copy the list of filters applied to the view
			foreach(ElementId filterId in view.GetFilters())
			{
				view.RemoveFilter(filterId);
			}
		}

		/// <summary>
		/// The int is cast straight to PreviewFamilyVisibilityMode and is not range-checked, so
		/// callers must pass a defined enum value.
		/// </summary>
		public static void SetPreviewFamilyVisibility(View view, int visibilityMode)
		{
			if(view == null) return;

			view.TemporaryViewModes.PreviewFamilyVisibility = (PreviewFamilyVisibilityMode)visibilityMode;
		}

		#region FabricationPart
		public static bool IsFabricationPart(Element element)
		{
			if(element == null) return false;

			return element is FabricationPart;
		}

		public static Transform GetFabricationPartTransform(Element element)
		{
			// Identity is returned for anything that is not a fabrication part, so callers can
			// apply the result without testing the element type.
			Transform transform = Transform.Identity;

			if(element is FabricationPart)
			{
				transform = (element as FabricationPart).GetTransform();
			}

			return transform;
		}

		public static double GetFabricationPartLength(Element element)
		{
			// Stays 0.0 when the element is not a fabrication part or the length parameter is
			// absent. A real value is in Revit internal units (feet).
			double length = 0.0;
			if(element is FabricationPart)
			{
				Parameter wParameter = RalneFen.Revit20xx.baseLess.GetParameter(element, RevitBuiltInParameter.FABRICATION_PART_LENGTH);
				if(wParameter != null)
				{
					length = wParameter.AsDouble();
				}
			}

			return length;
		}

		public static double GetFabricationPartWeight(Element element)
		{
			double weight = 0.0;
			if(element is FabricationPart)
			{
				weight = (element as FabricationPart).Weight;
			}

			return weight;
		}

		public static double GetFabricationPartMetalArea(Element element)
		{
			double area = 0.0;
			if(element is FabricationPart)
			{
				area = (element as FabricationPart).SheetMetalArea;
			}

			return area;
		}

		/// <summary>
		/// Port numbering: 1 is the primary connector and 2 the secondary, found by the MEP
		/// connector flags. Port 3 and above is a 1-based position among the physical connectors
		/// only. Returns null when nothing matches.
		/// </summary>
		public static Connector GetConnector(Element element, int port)
		{
			Connector connector = null;
			if(element == null) return connector;

			ConnectorManager connectorManager = GetConnectorManager(element);
			if(connectorManager == null) return connector;

			ConnectorSet connSet = connectorManager.Connectors;
			// A port larger than the set size can never be found, so the search is skipped. For
			// example, port 4 on a 3-connector element returns null at once.
			if(connSet == null || connSet.Size < port) return connector;

			// Ports 0 and below also take this branch. ConnectorMatches rejects them, so they
			// yield null.
			if(port <= 2)
			{
				foreach(Connector tmpConn in connSet)
				{
					if(ConnectorMatches(tmpConn, port))
					{
						connector = tmpConn;
						break;
					}
				}
			}
			else
			{
				// Counting starts at 1 and advances only for connectors that were not skipped. For
				// example, with [Logical, End, End, End] and port 3, the third End connector is
				// returned.
				int index = 1;
				foreach(Connector conn in connSet)
				{
					// Invalid, logical and undefined connectors take no index, so they do not
					// shift the numbering of physical ones.
					if(!conn.IsValidObject || conn.ConnectorType == ConnectorType.Logical || conn.ConnectorType == ConnectorType.Undefined)
					{
						continue;
					}

					if(index == port)
					{
						connector = conn;
						break;
					}
					index++;
				}
			}

			return connector;
		}

		/// <summary>
		/// Only ports 1 and 2 can match. Null connectors and ports below 1 give false before the
		/// connector info is read.
		/// </summary>
		private static bool ConnectorMatches(Connector connector, int port)
		{
			bool matches = false;
			if(connector == null || port < 1) return matches;

			MEPConnectorInfo info = connector.GetMEPConnectorInfo();
			if(info == null) return matches;

			// Check if the connector matches the specified port based on primary/secondary flags
			if(port == 1 && info.IsPrimary)
			{
				matches = true;
			}
			else if(port == 2 && info.IsSecondary)
			{
				matches = true;
			}

			return matches;
		}
		#endregion

		#region MEPCurve
		/// <summary>
		/// FabricationPart is tested first, then FamilyInstance via its MEPModel, then MEPCurve. A
		/// family instance without an MEP model, and any other element type, yields null.
		/// </summary>
		public static ConnectorManager GetConnectorManager(Element element)
		{
			ConnectorManager connectorManager = null;
			if(element == null) return connectorManager;

			if(element is FabricationPart)
				connectorManager = (element as FabricationPart).ConnectorManager;
			else if(element is FamilyInstance)
			{
				MEPModel mepModel = ((FamilyInstance)element).MEPModel;
				if(mepModel != null) connectorManager = mepModel.ConnectorManager;
			}
			else if(element is MEPCurve) return ((MEPCurve)element).ConnectorManager;
			else if(element is Autodesk.Revit.DB.Electrical.Wire)
				return ((MEPCurve)(Autodesk.Revit.DB.Electrical.Wire)element).ConnectorManager;

			return connectorManager;
		}
		#endregion

		#region ThinLine
		/// <summary>
		/// This changes an application-wide display option, not one view. The requested value is
		/// returned as given.
		/// </summary>
		public static bool SetThinLines(bool thinLinesEnabled)
		{
			ThinLinesOptions.AreThinLinesEnabled = thinLinesEnabled;

			return thinLinesEnabled;
		}
		#endregion

		#region IndependentTag
		public static IndependentTag CreateIndependentTag(View view, Element element, bool addLeader, TagMode tagMode, TagOrientation tagOrientation, XYZ point)
		{
			IndependentTag independentTag = null;
			// Null view or element returns null without calling the version-specific library.
			if(view == null || element == null) return independentTag;

			return RalneFen.Revit20xx.baseLess.CreateIndependentTag(view, element, addLeader, tagMode, tagOrientation, point);
		}
		#endregion

		#region ProjectPosition
		public static ProjectPosition GetProjectPosition(ProjectLocation projectLocation, XYZ point)
		{
			ProjectPosition projectPosition = null;
			// Null location or point returns null without calling the version-specific library.
			if(projectLocation == null || point == null) return projectPosition;

			return RalneFen.Revit20xx.baseLess.GetProjectPosition(projectLocation, point);
		}
		#endregion

		#region DuctSizes
		/// <summary>
		/// Returns null when the settings are null. Otherwise it returns the size set for the given
		/// shape.
		/// </summary>
		public static DuctSizes GetDuctSizes(DuctSizeSettings ductSizeSettings, DuctShape ductShape)
		{
			DuctSizes ductSizes = null;
			if(ductSizeSettings == null) return ductSizes;

			return ductSizeSettings[ductShape];
		}
		#endregion

		#region FlexDuct, FlexPipe
		/// <summary>
		/// The same directions are applied to flex ducts and flex pipes. Any other MEPCurve type is
		/// left untouched.
		/// </summary>
		public static void SetFlexTangents(MEPCurve mepCurve, XYZ startDirection, XYZ endDirection)
		{
			if(mepCurve == null) return;

			if(mepCurve is FlexDuct)
			{
				((FlexDuct)mepCurve).StartTangent = startDirection;
				((FlexDuct)mepCurve).EndTangent = endDirection;
			}
			else if(mepCurve is FlexPipe)
			{
				((FlexPipe)mepCurve).StartTangent = startDirection;
				((FlexPipe)mepCurve).EndTangent = endDirection;
			}
		}
		#endregion

		#region ElectricalSystem
		public static ElectricalSystem CreateElectricalSystem(Document document, Connector connector, ElectricalSystemType electricalSystemType)
		{
			ElectricalSystem electricalSystem = null;
			// Null document or connector returns null before the version-specific call.
			if(document == null || connector == null) return electricalSystem;

			return RalneFen.Revit20xx.baseLess.CreateElectricalSystem(document, connector, electricalSystemType);
		}

		public static ElectricalSystem CreateElectricalSystem(Document document, IList<ElementId> elementIds, ElectricalSystemType electricalSystemType)
		{
			ElectricalSystem electricalSystem = null;
			// Null document or id list returns null. An empty list is passed on unchanged.
			if(document == null || elementIds == null) return electricalSystem;

			return RalneFen.Revit20xx.baseLess.CreateElectricalSystem(document, elementIds, electricalSystemType);
		}
		#endregion

		#region MainWindow
		/// <summary>
		/// The window accessors pass straight through, because the way to obtain the main window
		/// differs between Revit versions.
		/// </summary>
		public static IntPtr GetMainWindowHandle(UIApplication uiApplication)
		{
			return RalneFen.Revit20xx.baseLess.GetMainWindowHandle(uiApplication);
		}

		public static IntPtr GetMainWindowHandle(UIControlledApplication uiApplication)
		{
			return RalneFen.Revit20xx.baseLess.GetMainWindowHandle(uiApplication);
		}

		public static IWin32Window GetMainWindow(UIApplication uiApplication)
		{
			return RalneFen.Revit20xx.baseLess.GetMainWindow(uiApplication);
		}

		public static IWin32Window GetMainWindow(UIControlledApplication uiApplication)
		{
			return RalneFen.Revit20xx.baseLess.GetMainWindow(uiApplication);
		}
		#endregion

		public static FilterStringRule GetFilterStringRule(FilterableValueProvider valueProvider, FilterStringRuleEvaluator evaluator, string ruleString, bool caseSensitive)
		{
			return RalneFen.Revit20xx.baseLess.GetFilterStringRule(valueProvider, evaluator, ruleString, caseSensitive);
		}

		public static Material CreateMaterial(Document document, MaterialDefinition materialDefinition)
		{
			return RalneFen.Revit20xx.baseLess.CreateMaterial(document, materialDefinition);
		}

		#region Material
		/// <summary>
		/// The material colour and pattern setters and getters below all pass straight through to
		/// the version-specific library. Null handling is left to that library.
		/// </summary>
		public static void SetMaterialSurfaceForegroundColor(Material material, Color color)
		{
			RalneFen.Revit20xx.baseLess.SetMaterialSurfaceForegroundColor(material, color);
		}

		public static void SetMaterialSurfaceBackgroundColor(Material material, Color color)
		{
			RalneFen.Revit20xx.baseLess.SetMaterialSurfaceBackgroundColor(material, color);
		}

		public static void SetMaterialCutForegroundColor(Material material, Color color)
		{
			RalneFen.Revit20xx.baseLess.SetMaterialCutForegroundColor(material, color);
		}

		public static void SetMaterialCutBackgroundColor(Material material, Color color)
		{
			RalneFen.Revit20xx.baseLess.SetMaterialCutBackgroundColor(material, color);
		}

		public static void SetMaterialSurfaceForegroundId(Material material, ElementId elementId)
		{
			RalneFen.Revit20xx.baseLess.SetMaterialSurfaceForegroundId(material, elementId);
		}

		public static void SetMaterialSurfaceBackgroundId(Material material, ElementId elementId)
		{
			RalneFen.Revit20xx.baseLess.SetMaterialSurfaceBackgroundId(material, elementId);
		}

		public static void SetMaterialCutForegroundId(Material material, ElementId elementId)
		{
			RalneFen.Revit20xx.baseLess.SetMaterialCutForegroundId(material, elementId);
		}

		public static void SetMaterialCutBackgroundId(Material material, ElementId elementId)
		{
			RalneFen.Revit20xx.baseLess.SetMaterialCutBackgroundId(material, elementId);
		}

		public static Color GetMaterialSurfaceForegroundColor(Material material)
		{
			return RalneFen.Revit20xx.baseLess.GetMaterialSurfaceForegroundColor(material);
		}

		public static Color GetMaterialSurfaceBackgroundColor(Material material)
		{
			return RalneFen.Revit20xx.baseLess.GetMaterialSurfaceBackgroundColor(material);
		}

		public static Color GetMaterialCutForegroundColor(Material material)
		{
			return RalneFen.Revit20xx.baseLess.GetMaterialCutForegroundColor(material);
		}

		public static Color GetMaterialCutBackgroundColor(Material material)
		{
			return RalneFen.Revit20xx.baseLess.GetMaterialCutBackgroundColor(material);
		}
		#endregion

		#region ProjectDocument
		/// <summary>
		/// The new project document always uses the imperial unit system.
		/// </summary>
		public static Document CreateProjectDocument(Application application)
		{
			if(application == null) return null;

			return application.NewProjectDocument(UnitSystem.Imperial);
		}
		#endregion

		#region FamilyInstanceReferences

		public static IList<Reference> GetReferences(FamilyInstance famInstance)
		{
			return RalneFen.Revit20xx.baseLess.GetReferences(famInstance);
		}

		public static IList<Reference> GetReferences(FamilyInstance famInstance, int referenceTypeValue)
		{
			return RalneFen.Revit20xx.baseLess.GetReferences(famInstance, referenceTypeValue);
		}

		public static IList<string> GetReferenceNames(FamilyInstance famInstance)
		{
			return RalneFen.Revit20xx.baseLess.GetReferenceNames(famInstance);
		}

		/// <summary>
		/// Null instance or reference returns null before the version-specific call.
		/// </summary>
		public static string GetReferenceName(FamilyInstance famInstance, Reference reference)
		{
			if(famInstance == null || reference == null) return null;

			return RalneFen.Revit20xx.baseLess.GetReferenceName(famInstance, reference);
		}

		public static Reference GetReferenceByName(FamilyInstance famInstance, string referenceName)
		{
			return RalneFen.Revit20xx.baseLess.GetReferenceByName(famInstance, referenceName);
		}

		#endregion

		#region ExtensibleStorage

		public static object GetDisplayUnitTypeObject(Parameter parameter)
		{
			return RalneFen.Revit20xx.baseLess.GetDisplayUnitTypeObject(parameter);
		}

		/// <summary>
		/// thanks to ADN for the Project unit extraction:
		/// http://adndevblog.typepad.com/technology_perspective/2012/10/extracting-addin-project-unit-information-in-an-updater.html
		/// 
		/// I tried with "get_Parameter" but there is not such way to use double values.
		/// All units in "Entity Data" are stored in "Internal Units" (that is grados, and feets as usual),
		/// so we have to convert values using the following function, because we don't know it before schema creation.
		/// https://www.revitapidocs.com/2023/96d3fe6c-a0aa-b7f2-a3ac-f0b440e36367.htm
		/// </summary>
		public static void SetEntityData<T>(string fieldName, T value, Entity entity, RevitDisplayUnitType revitDisplayUnitType)
		{
			// Values in entity data are held in internal units. The display unit type tells the
			// version-specific library how to convert the value on the way in.
			RalneFen.Revit20xx.baseLess.SetEntityData<T>(fieldName, value, entity, revitDisplayUnitType);
		}

		public static T GetEntityData<T>(string fieldName, Entity entity, RevitDisplayUnitType revitDisplayUnitType)
		{
			// The reverse of SetEntityData. The stored internal value is converted to the given
			// display unit type.
			return RalneFen.Revit20xx.baseLess.GetEntityData<T>(fieldName, entity, revitDisplayUnitType);
		}

		public static void SetSchemaUnitType(FieldBuilder fieldBuilder, RevitUnitType revitUnitType)
		{
			RalneFen.Revit20xx.baseLess.SetSchemaUnitType(fieldBuilder, revitUnitType);
		}
		#endregion

		#region UnitConversion

		/// <summary>
		///
		/// This function was made to call "ConvertFromApi" without having to build "DisplayUnitType" from "UnitType" first.
		///
		/// </summary>
		///
		/// <param name="to">DisplayUnitType</param>
		/// <param name="value">value in "Internal Units"</param>
		///
		/// <returns> value converted to proper "Display Units"</returns>
		///
		public static double ConvertFromApi(RevitDisplayUnitType to, double value)
		{
			return RalneFen.Revit20xx.baseLess.ConvertFromApi(to, value);
		}

		/// <summary>
		/// This function is to obtain a value in display units given the parameter (UnitType will be retrieved from it) and
		/// the value in Internal Units. 
		/// The "base" ConvertFromApi function signature was no way to use without objects.
		/// </summary>
		public static double ConvertFromApi(Parameter toParameter, double value)
		{
			return RalneFen.Revit20xx.baseLess.ConvertFromApi(toParameter, value);
		}

		/// <summary>
		/// This function is to obtain a value in display units given the familyParameter (UnitType will be retrieved from it) and
		/// the value in Internal Units. 
		/// The "base" ConvertFromApi function signature was no way to use without objects.
		/// </summary>
		public static double ConvertFromApi(FamilyParameter toParameter, double value)
		{
			return RalneFen.Revit20xx.baseLess.ConvertFromApi(toParameter, value);
		}

		/// <summary>
		/// Revit API uses internal units, as feet as the lenght unit instead of inches.
		/// Therefore, we have to extract the "UNitTypeId: typeof(UnitTypeId)" (for Revit 2021) handling
		/// when when user wants to use inches again; and performing inverse conversion (this function).
		/// </summary>
		public static double ConvertToApi(double value, RevitDisplayUnitType from)
		{
			return RalneFen.Revit20xx.baseLess.ConvertToApi(value, from);
		}

		/// <summary>
		/// Revit API uses internal units, as feet as the lenght unit instead of inches.
		/// Therefore, we have to extract the "UNitTypeId: typeof(UnitTypeId)" (for Revit 2021) handling
		/// when when user wants to use inches again; and performing inverse conversion (this function).
		/// </summary>
		public static double ConvertToApi(double value, object from)
		{
			return RalneFen.Revit20xx.baseLess.ConvertToApi(value, from);
		}

		/// <summary>
		/// This function is to obtain a value in Internal Units given the parameter (UnitType will be retrieved from it) and
		/// the value in Display Units. 
		/// The "base" ConvertToApi function signature was no way to use without objects.
		/// </summary>
		public static double ConvertToApi(double value, Parameter fromParameter)
		{
			return RalneFen.Revit20xx.baseLess.ConvertToApi(value, fromParameter);
		}

		/// <summary>
		/// This function is to obtain a value in Internal Units given the FamilyParameter (UnitType will be retrieved from it) and
		/// the value in Display Units. 
		/// The "base" ConvertToApi function signature was no way to use without objects.
		/// </summary>
		public static double ConvertToApi(double value, FamilyParameter fromParameter)
		{
			return RalneFen.Revit20xx.baseLess.ConvertToApi(value, fromParameter);
		}
		#endregion
		/// <summary>
		/// Passed straight through. Null handling is left to the version-specific library.
		/// </summary>
		public static IList<ElectricalSystem> GetElectricalSystems(Autodesk.Revit.DB.MEPModel mepModel)
		{
			return RalneFen.Revit20xx.baseLess.GetElectricalSystems(mepModel);
		}
	}
}
