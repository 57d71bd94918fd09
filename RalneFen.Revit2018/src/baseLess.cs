using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace RalneFen.Revit2018 {
	public class baseLess {
		/// <summary>
		/// Create Independent Tag for any instance
		/// </summary>
		public static IndependentTag CreateIndependentTag(View view, Element element, bool addLeader, TagMode tagMode, TagOrientation tagOrientation, XYZ point) {
			// Returns null instead of throwing when the view or element is missing, so callers
			// must check the result. The tag is created in the element's own document.
			if(null == view || null == element) { return null; }
			return IndependentTag.Create(element.Document, view.Id, new Reference(element), addLeader, tagMode, tagOrientation, point);
		}

		/// <summary>
		/// Get the base point which defines an internal coordinate system for the project.
		/// </summary>
		public static ProjectPosition GetProjectPosition(ProjectLocation projectLocation, XYZ point) {
			// projectLocation is used without a null check.
			return projectLocation.GetProjectPosition(point);
		}

		/// <summary>
		/// Initializes a newly created ElectricalSystem (MEPSSystem in revit 2019) with a single base equipment or load.
		/// </summary>
		public static ElectricalSystem CreateElectricalSystem(Connector connector, ElectricalSystemType electricalSystemType) {
			return ElectricalSystem.Create(connector, electricalSystemType);
		}

		/// <summary>
		/// Initializes a newly created ElectricalSystem (MEPSSystem in revit 2019) with a set of base equipment and loads.
		/// </summary>
		public static ElectricalSystem CreateElectricalSystem(Document document, IList<ElementId> elementIds, ElectricalSystemType electricalSystemType) {
			return ElectricalSystem.Create(document, elementIds, electricalSystemType);
		}

		/// <summary>
		/// Sets the SurfaceForegroundPatternColor of this material.
		/// </summary>
		public static void SetMaterialSurfaceColor(Material material, Color color) {
			// A null argument leaves the material unchanged with no signal to the caller. The same
			// rule holds for the other material setters below.
			if(null == material || null == color) { return; }
			material.SurfacePatternColor = color;
		}

		/// <summary>
		/// Sets the cut pattern color of this material.
		/// </summary>
		public static void SetMaterialCutPatternColor(Material material, Color color) {
			if(null == material || null == color) { return; }
			material.CutPatternColor = color;
		}

		/// <summary>
		/// Sets the SurfaceForegroundPatternId of this material.
		/// </summary>
		public static void SetMaterialSurfaceId(Material material, ElementId elementId) {
			if(null == material || elementId == null) { return; }
			material.SurfacePatternId = elementId;
		}

		/// <summary>
		/// Sets the cut pattern id of this material.
		/// </summary>
		public static void SetMaterialCutPatternId(Material material, ElementId elementId) {
			if(null == material || elementId == null) { return; }
			material.CutPatternId = elementId;
		}

		/// <summary>
		/// Gets the surface pattern color of this material.
		/// </summary>
		public static Color GetMaterialSurfaceColor(Material material) {
			// With no material, InvalidColorValue comes back in place of null, so callers can test
			// for that value without a null check.
			if(null == material) { return Color.InvalidColorValue; }
			return material.SurfacePatternColor;
		}

		/// <summary>
		/// Gets the cut pattern color of this material.
		/// </summary>
		public static Color GetMaterialCutPatternColor(Material material) {
			if(null == material) { return Color.InvalidColorValue; }
			return material.CutPatternColor;
		}

		/// <summary>
		/// Gets a collection of references that a family instance provides. All FamilyInstanceReferenceType values except WeakReference are used.
		/// </summary>
		public static IList<Reference> GetReferences(FamilyInstance famInstance) {
			IList<Reference> refList = new List<Reference>();
			// A null instance yields an empty list, never null.
			if(null == famInstance)
				return refList;
			// Enumerates every value of the enum, so the result follows the enum's declared order.
			// References found under several types are kept once, at their first position.
			foreach(FamilyInstanceReferenceType refType in Enum.GetValues(typeof(FamilyInstanceReferenceType))) {
				if(refType == FamilyInstanceReferenceType.WeakReference) { continue; }
				foreach(Reference reference in famInstance.GetReferences(refType)) {
					// Contains on a List is a linear scan, so collecting n references costs O(n²)
					// comparisons. Duplicates are only removed where Reference equality treats the
					// two objects as equal.
					if(!refList.Contains(reference)) {
						refList.Add(reference);
					}
				}
			}
			return refList;
		}

		/// <summary>
		/// Gets the collection of references that a family instance provides. Should pass the value of the FamilyInstanceReferenceType enum.
		/// </summary>
		public static IList<Reference> GetReferences(FamilyInstance famInstance, int referenceTypeValue) {
			// Unlike the overload without a type, this one has no null guard, so a null
			// famInstance fails at the GetReferences call instead of returning an empty list.
			IList<Reference> refList = new List<Reference>();
			// The cast accepts any int without checking it against the enum, so a value outside
			// FamilyInstanceReferenceType is passed on to GetReferences unchanged.
			FamilyInstanceReferenceType userType = ((FamilyInstanceReferenceType) referenceTypeValue);
			foreach(Reference reference in famInstance.GetReferences(userType)) {
				if(!refList.Contains(reference)) {
					refList.Add(reference);
				}
			}
			return refList;
		}

		/// <summary>
		/// Gets the collection of reference names that are supported by this family instance.
		/// </summary>
		public static IList<string> GetReferenceNames(FamilyInstance famInstance) {
			IList<string> refList = new List<string>();
			// There is no null check on famInstance here, unlike GetReferences(FamilyInstance).
			foreach(FamilyInstanceReferenceType refType in Enum.GetValues(typeof(FamilyInstanceReferenceType))) {
				if(refType == FamilyInstanceReferenceType.WeakReference) { continue; }
				foreach(Reference reference in famInstance.GetReferences(refType)) {
					string refName = GetReferenceName(famInstance, reference);
					// A reference without a name (null or empty) is skipped. Two references that
					// share a name yield that name once.
					if(!string.IsNullOrEmpty(refName) && !refList.Contains(refName)) {
						refList.Add(refName);
					}
				}
			}
			return refList;
		}

		/// <summary>
		/// Gets the name for this reference for this family instance, or null if the reference is not one specified by this family instance.
		/// </summary>
		public static string GetReferenceName(FamilyInstance famInstance, Reference reference) {
			return famInstance.GetReferenceName(reference);
		}

		/// <summary>
		/// Gets the reference by this name for this family instance, or null if the name does not match a referenc for this family instance.
		/// </summary>
		public static Reference GetReferenceByName(FamilyInstance famInstance, string referenceName) {
			return famInstance.GetReferenceByName(referenceName);
		}

		/// <summary>
		/// Set the projection fill color override.
		/// </summary>
		public static void SetViewFilterSurfaceForgroundPatternColor(OverrideGraphicSettings overrideGraphicSettings, Color color) {
			// No null check: a null overrideGraphicSettings throws here. The other view-filter
			// setters behave the same way.
			overrideGraphicSettings.SetProjectionFillColor(color);
		}

		/// <summary>
		/// Set the ElementId for the pattern to use for projection overrides. 
		/// </summary>
		public static void SetViewFilterForegroundPatternId(OverrideGraphicSettings overrideGraphicSettings, ElementId elementId) {
			overrideGraphicSettings.SetProjectionFillPatternId(elementId);
		}

		/// <summary>
		/// Set whether the surface pattern will be drawn in projection
		/// </summary>
		public static void SetViewFilterForegroundPatternVisible(OverrideGraphicSettings overrideGraphicSettings, bool visible) {
			overrideGraphicSettings.SetProjectionFillPatternVisible(visible);
		}
	}
}
