using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;

using RalneFen.Definitions;

namespace RalneFen.Revit2019 {
	/// <summary>
	/// The 2019 to 2020 platform layer: separate foreground and background material patterns, the window handle from
	/// the UI application, and units as DisplayUnitType (before ForgeTypeId). The add-in's display unit and unit type
	/// codes are cast by number, so they must share their values with the host enums.
	/// </summary>
	public class baseLess {
		public static IntPtr GetMainWindowHandle(UIApplication uiApplication) {
			return uiApplication.MainWindowHandle;
		}

		public static IntPtr GetMainWindowHandle(UIControlledApplication uiApplication) {
			return uiApplication.MainWindowHandle;
		}

		/// <summary>
		/// Create a material from a definition; null for a null definition. Needs an open transaction.
		/// </summary>
		public static Material CreateMaterial(Document document, MaterialDefinition materialDefinition) {
			Material result = null;
			if(null == materialDefinition) { return result; }

			result = document.GetElement(Material.Create(document, materialDefinition.MaterialName)) as Material;

			result.Color = ToRvtColor(materialDefinition.GetColor());
			result.SurfaceForegroundPatternColor = ToRvtColor(materialDefinition.GetSurfaceColor());
			result.CutForegroundPatternColor = ToRvtColor(materialDefinition.GetCutPatternColor());

			result.Shininess = materialDefinition.Shininess;
			result.Smoothness = materialDefinition.Smoothness;
			result.Transparency = materialDefinition.Transparency;
			result.UseRenderAppearanceForShading = false;

			return result;
		}

		/// <summary>
		/// Sets the SurfaceForegroundPatternColor of this material. A null argument leaves the material unchanged, as
		/// for the other material setters below.
		/// </summary>
		public static void SetMaterialSurfaceForegroundColor(Material material, Color color) {
			if(null == material || null == color) { return; }
			material.SurfaceForegroundPatternColor = color;
		}

		public static void SetMaterialSurfaceBackgroundColor(Material material, Color color) {
			if(null == material || null == color) { return; }
			material.SurfaceBackgroundPatternColor = color;
		}

		public static void SetMaterialCutForegroundColor(Material material, Color color) {
			if(null == material || null == color) { return; }
			material.CutForegroundPatternColor = color;
		}

		public static void SetMaterialCutBackgroundColor(Material material, Color color) {
			if(null == material || null == color) { return; }
			material.CutBackgroundPatternColor = color;
		}

		public static void SetMaterialSurfaceForegroundId(Material material, ElementId elementId) {
			if(null == material || elementId == null) { return; }
			material.SurfaceForegroundPatternId = elementId;
		}

		public static void SetMaterialSurfaceBackgroundId(Material material, ElementId elementId) {
			if(null == material || elementId == null) { return; }
			material.SurfaceBackgroundPatternId = elementId;
		}

		public static void SetMaterialCutForegroundId(Material material, ElementId elementId) {
			if(null == material || elementId == null) { return; }
			material.CutForegroundPatternId = elementId;
		}

		public static void SetMaterialCutBackgroundId(Material material, ElementId elementId) {
			if(null == material || elementId == null) { return; }
			material.CutBackgroundPatternId = elementId;
		}

		/// <summary>
		/// Gets the surface foreground pattern color; InvalidColorValue without a material, as in the 2018 layer.
		/// </summary>
		public static Color GetMaterialSurfaceForegroundColor(Material material) {
			if(null == material) { return Color.InvalidColorValue; }
			return material.SurfaceForegroundPatternColor;
		}

		public static Color GetMaterialSurfaceBackgroundColor(Material material) {
			if(null == material) { return Color.InvalidColorValue; }
			return material.SurfaceBackgroundPatternColor;
		}

		public static Color GetMaterialCutForegroundColor(Material material) {
			if(null == material) { return Color.InvalidColorValue; }
			return material.CutForegroundPatternColor;
		}

		public static Color GetMaterialCutBackgroundColor(Material material) {
			if(null == material) { return Color.InvalidColorValue; }
			return material.CutBackgroundPatternColor;
		}

		/// <summary>
		/// Set the surface foreground pattern color override.
		/// </summary>
		public static void SetViewFilterSurfaceForgroundPatternColor(OverrideGraphicSettings overrideGraphicSettings, Color color) {
			overrideGraphicSettings.SetSurfaceForegroundPatternColor(color);
		}

		public static void SetViewFilterForegroundPatternId(OverrideGraphicSettings overrideGraphicSettings, ElementId elementId) {
			overrideGraphicSettings.SetSurfaceForegroundPatternId(elementId);
		}

		public static void SetViewFilterForegroundPatternVisible(OverrideGraphicSettings overrideGraphicSettings, bool visible) {
			overrideGraphicSettings.SetSurfaceForegroundPatternVisible(visible);
		}

		/// <summary>
		/// Returns the parameter's DisplayUnitType boxed as object, so callers can pass it back to
		/// ConvertToApi(double, object).
		/// </summary>
		public static object GetDisplayUnitTypeObject(Parameter parameter) {
			return parameter.DisplayUnitType;
		}

		public static void SetEntityData<T>(string fieldName, T value, Entity entity, RevitDisplayUnitType revitDisplayUnitType) {
			entity.Set<T>(fieldName, value, (DisplayUnitType) revitDisplayUnitType);
		}

		public static T GetEntityData<T>(string fieldName, Entity entity, RevitDisplayUnitType revitDisplayUnitType) {
			return entity.Get<T>(fieldName, (DisplayUnitType) revitDisplayUnitType);
		}

		/// <summary>
		/// Sets the unit type on a schema field. A null builder is ignored.
		/// </summary>
		public static void SetSchemaUnitType(FieldBuilder fieldBuilder, RevitUnitType revitUnitType) {
			if(fieldBuilder == null) { return; }
			fieldBuilder.SetUnitType((UnitType) revitUnitType);
		}

		/// <summary>
		/// Converts a value from internal units to the display unit; DUT_UNDEFINED leaves the value unchanged.
		/// </summary>
		public static double ConvertFromApi(RevitDisplayUnitType to, double value) {
			if(to == RevitDisplayUnitType.DUT_UNDEFINED) { return value; }
			return UnitUtils.ConvertFromInternalUnits(value, (DisplayUnitType) to);
		}

		/// <summary>
		/// A null parameter, or one without a display unit (text, integer), leaves the value unchanged.
		/// </summary>
		public static double ConvertFromApi(Parameter toParameter, double value) {
			if(null == toParameter || !UnitUtils.IsValidDisplayUnit(toParameter.DisplayUnitType)) { return value; }
			return UnitUtils.ConvertFromInternalUnits(value, toParameter.DisplayUnitType);
		}

		public static double ConvertFromApi(FamilyParameter toParameter, double value) {
			if(null == toParameter || !UnitUtils.IsValidDisplayUnit(toParameter.DisplayUnitType)) { return value; }
			return UnitUtils.ConvertFromInternalUnits(value, toParameter.DisplayUnitType);
		}

		public static double ConvertToApi(double value, RevitDisplayUnitType from) {
			if(from == RevitDisplayUnitType.DUT_UNDEFINED) { return value; }
			return UnitUtils.ConvertToInternalUnits(value, (DisplayUnitType) from);
		}

		/// <summary>
		/// Dispatches on the runtime type of the unit source; anything else returns the value unconverted.
		/// </summary>
		public static double ConvertToApi(double value, object from) {
			if(from is RevitDisplayUnitType) { return ConvertToApi(value, (RevitDisplayUnitType) from); }
			if(from is Parameter) { return ConvertToApi(value, from as Parameter); }
			if(from is FamilyParameter) { return ConvertToApi(value, from as FamilyParameter); }
			if(from is DisplayUnitType && UnitUtils.IsValidDisplayUnit((DisplayUnitType) from)) {
				return UnitUtils.ConvertToInternalUnits(value, (DisplayUnitType) from);
			}
			return value;
		}

		public static double ConvertToApi(double value, Parameter fromParameter) {
			if(null == fromParameter || !UnitUtils.IsValidDisplayUnit(fromParameter.DisplayUnitType)) { return value; }
			return UnitUtils.ConvertToInternalUnits(value, fromParameter.DisplayUnitType);
		}

		public static double ConvertToApi(double value, FamilyParameter fromParameter) {
			if(null == fromParameter || !UnitUtils.IsValidDisplayUnit(fromParameter.DisplayUnitType)) { return value; }
			return UnitUtils.ConvertToInternalUnits(value, fromParameter.DisplayUnitType);
		}

		/// <summary>
		/// Always returns a list, empty when the model is in no electrical system.
		/// </summary>
		public static IList<ElectricalSystem> GetElectricalSystems(MEPModel mepModel) {
			IList<ElectricalSystem> electricalSystems = new List<ElectricalSystem>();
			ElectricalSystemSet electricals = mepModel.ElectricalSystems;
			if(electricals != null) {
				foreach(ElectricalSystem electricalSystem in electricals) {
					electricalSystems.Add(electricalSystem);
				}
			}
			return electricalSystems;
		}

		/// <summary>
		/// Drops the alpha channel; transparency comes from the definition's Transparency value.
		/// </summary>
		private static Color ToRvtColor(System.Drawing.Color color) {
			return new Color(color.R, color.G, color.B);
		}
	}
}
