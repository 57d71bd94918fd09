/*
 * Wraps one Revit document and creates elements in it by forwarding arguments to the matching
 * Revit API create calls, mostly unchanged. These cover family instances on reference planes or
 * levels, groups, levels, curves, MEP runs, wires, sketch planes, views and text notes. Pipe, flex
 * pipe, duct and flex duct creation fill in missing ids first: an invalid level becomes the
 * document's first level, and a null or invalid system type becomes the first matching system type
 * a collector returns. Several methods return null on missing input rather than throwing. The
 * Revit calls that change the document need a transaction to be open on it.
 */
namespace RalneFen.RevitLayer
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.DB.Analysis;
	using Autodesk.Revit.DB.Electrical;
	using Autodesk.Revit.DB.ExtensibleStorage;
	using Autodesk.Revit.DB.IFC;
	using Autodesk.Revit.DB.Lighting;
	using Autodesk.Revit.DB.Mechanical;
	using Autodesk.Revit.DB.Plumbing;
	using Autodesk.Revit.DB.Structure;
	using Autodesk.Revit.Exceptions;
	using Autodesk.Revit.UI;
	using Autodesk.Revit.UI.Events;
	using Autodesk.Revit.ApplicationServices;
	using Autodesk.Revit.Attributes;
	using Autodesk.Revit.Creation;
	using Autodesk.Revit.DB.Structure.StructuralSections;

	using RalneFenException;

	public class Creation
	{
		/// <summary>
		/// Document that every creation call targets; the constructor sets it and nothing replaces
		/// it. The reference-plane branch of NewHostedFamilyInstance and both NewGroup overloads
		/// return null when it is null.
		/// </summary>
		private Autodesk.Revit.DB.Document  m_workingDocument;

		public Creation(Autodesk.Revit.DB.Document document)
		{
			m_workingDocument = document;
		}

		/// <summary>
		/// Returns null when the symbol or host is null, or when the host is neither a
		/// ReferencePlane nor a Level. The symbol is activated before the host type is checked, so
		/// it stays active even when the host is unsupported.
		/// </summary>
		public FamilyInstance NewHostedFamilyInstance(Element hostElement, XYZ location, XYZ referenceDirection, FamilySymbol familySymbol)
		{
			FamilyInstance familyInstance = null;

			if (familySymbol == null || hostElement == null)
				return familyInstance;

			// Make sure the type is active.
			if (!familySymbol.IsActive)
				familySymbol.Activate();

			// Insert the instance.
			if (hostElement is ReferencePlane)
			{
				// Create the new instance.
				ReferencePlane plane = hostElement as ReferencePlane;
				XYZ xVec = baseLess.GetPlaneFromRefPlane(plane).XVec;

				// Work-plane-based placement attaches to this Reference; if the reference is null,
				// the method returns null.
				Reference referencePlane = baseLess.GetReference(plane);

				if (familySymbol == null || referencePlane == null)
					return familyInstance;

				if (m_workingDocument == null)
					return familyInstance;

				// Families that are not work-plane-based ignore the reference and are placed at
				// the point alone as non-structural. Work-plane-based families are hosted on the
				// plane and oriented by referenceDirection.
				if (familySymbol.Family.FamilyPlacementType != FamilyPlacementType.WorkPlaneBased)
					familyInstance = m_workingDocument.Create.NewFamilyInstance(
						location, familySymbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
				else
					familyInstance = m_workingDocument.Create.NewFamilyInstance(referencePlane, location, referenceDirection, familySymbol);
			}
			else if (hostElement is Level)
			{
				// Level hosts place a non-structural instance at location on that level;
				// referenceDirection is not used in this branch.
				familyInstance = m_workingDocument.Create.NewFamilyInstance(
					location, familySymbol, hostElement as Level, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
			}

			return familyInstance;
		}

		/// <summary>
		/// Collects each element's Id and groups those ids. A null entry in elements throws when
		/// its Id is read.
		/// </summary>
		public Group NewGroup(List<Element> elements)
		{
			Group group = null;
			List<ElementId> ids = new List<ElementId>();

			foreach (Element element in elements)
			{
				ids.Add(element.Id);
			}

			if (m_workingDocument == null)
				return group;

			group = m_workingDocument.Create.NewGroup(ids);
			return group;
		}

		/// <summary>
		/// Same as the element overload, but it takes the ids directly.
		/// </summary>
		public Group NewGroup(List<ElementId> elementIds)
		{
			Group group = null;

			if (m_workingDocument == null)
				return group;

			group = m_workingDocument.Create.NewGroup(elementIds);
			return group;
		}

		public Level CreateLevel(double elevation)
		{
			return Level.Create(m_workingDocument, elevation);
		}

		/// <summary>
		/// For an unbounded line, end only sets the direction. For example, start (1,2,0) and end
		/// (4,2,0) give an infinite line through (1,2,0) along (3,0,0).
		/// </summary>
		public Line CreateLine(XYZ start, XYZ end, bool bound)
		{
			if (bound)
			{
				return this. CreateLineBound(start, end);
			}
			else
			{
				return this. CreateLineUnBound(start, end - start);
			}
		}

		public Line CreateLineBound(XYZ start, XYZ end)
		{
			return Line.CreateBound(start, end);
		}

		public Line CreateLineUnBound(XYZ origin, XYZ direction)
		{
			return Line.CreateUnbound(origin, direction);
		}

		public Arc CreateArc(XYZ start, XYZ end, XYZ pointOnCurve)
		{
			return Arc.Create(start, end, pointOnCurve);
		}

		public Arc CreateArc(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
		{
			return Arc.Create(center, radius, startAngle, endAngle, xAxis, yAxis);
		}

		public Arc CreateArc(Plane plane, double radius, double startAngle, double endAngle)
		{
			return Arc.Create(plane, radius, startAngle, endAngle);
		}

		public HermiteSpline CreateHermiteSpline(IList<XYZ> controlPoints, bool periodic)
		{
			return HermiteSpline.Create(controlPoints, periodic);
		}

		/// <summary>
		/// Puts both end tangents in one HermiteSplineTangents object, the form
		/// HermiteSpline.Create takes for given end tangents.
		/// </summary>
		public HermiteSpline CreateHermiteSpline(IList<XYZ> controlPoints, bool periodic, XYZ startTangent, XYZ endTangent)
		{
			// startTangent: sets the default start tangent.
			// endTangent: sets the default end tangent.
			HermiteSplineTangents hermiteSplineTangents = new HermiteSplineTangents();
			hermiteSplineTangents.StartTangent = startTangent;
			hermiteSplineTangents.EndTangent = endTangent;
			return HermiteSpline.Create(controlPoints, periodic, hermiteSplineTangents);
		}

		/// <summary>
		/// Returns the id of the first Level in collector order, not the lowest by elevation. First
		/// throws when the document has no levels.
		/// </summary>
		private ElementId GetFirstLevelId()
		{
			ElementId id = ElementId.InvalidElementId;

			Level level = new FilteredElementCollector(m_workingDocument).OfClass(typeof(Level)).First() as Level;

			if (level != null)
			{
				id = level.Id;
			}

			return id;
		}

		/// <summary>
		/// Returns the first PipingSystemType in collector order; First throws on a document with
		/// none.
		/// </summary>
		private ElementId GetFirstPipingSystemTypeId()
		{
			ElementId id = ElementId.InvalidElementId;

			MEPSystemType systemType = new FilteredElementCollector(m_workingDocument).OfClass(typeof(PipingSystemType)).First() as MEPSystemType;

			if (systemType != null)
			{
				id = systemType.Id;
			}

			return id;
		}

		/// <summary>
		/// Returns the first MechanicalSystemType in collector order; CreateDuct uses it when no
		/// system type is given.
		/// </summary>
		private ElementId GetFirstSystemTypeId()
		{
			ElementId id = ElementId.InvalidElementId;

			Autodesk.Revit.DB.Mechanical.MechanicalSystemType systemType = new FilteredElementCollector(m_workingDocument).OfClass(typeof(Autodesk.Revit.DB.Mechanical.MechanicalSystemType)).First() as Autodesk.Revit.DB.Mechanical.MechanicalSystemType;

			if (systemType != null)
			{
				id = systemType.Id;
			}

			return id;
		}

		/// <summary>
		/// Queries MechanicalSystemType like GetFirstSystemTypeId but reads the result as
		/// MEPSystemType; CreateFlexDuct uses it.
		/// </summary>
		private ElementId GetFirstDuctSystemTypeId()
		{
			ElementId id = ElementId.InvalidElementId;

			MEPSystemType systemType = new FilteredElementCollector(m_workingDocument).OfClass(typeof(Autodesk.Revit.DB.Mechanical.MechanicalSystemType)).First() as MEPSystemType;

			if (systemType != null)
			{
				id = systemType.Id;
			}

			return id;
		}

		/// <summary>
		/// An InvalidElementId level falls back to the document's first level, and a null or
		/// invalid system type falls back to the first piping system type. pipeTypeId is passed on
		/// as given.
		/// </summary>
		public Autodesk.Revit.DB.Plumbing.Pipe CreatePipe(ElementId pipeTypeId, ElementId systemTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
		{
			if (levelId == ElementId.InvalidElementId)
			{
				levelId = GetFirstLevelId();
			}

			if (systemTypeId == null || systemTypeId == ElementId.InvalidElementId)
			{
				systemTypeId = GetFirstPipingSystemTypeId();
			}

			return Pipe.Create(m_workingDocument, systemTypeId, pipeTypeId, levelId, startPoint, endPoint);
		}

		/// <summary>
		/// Uses the same defaults as CreatePipe. The two end points become the flex pipe's point
		/// list, so the run has exactly two points.
		/// </summary>
		public FlexPipe CreateFlexPipe(ElementId pipeTypeId, ElementId systemTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
		{
			if (levelId == ElementId.InvalidElementId)
			{
				levelId = GetFirstLevelId();
			}

			if (systemTypeId == null || systemTypeId == ElementId.InvalidElementId)
			{
				systemTypeId = GetFirstPipingSystemTypeId();
			}

			IList<XYZ> points = new List<XYZ>();
			points.Add(startPoint);
			points.Add(endPoint);

			return FlexPipe.Create(m_workingDocument, systemTypeId, pipeTypeId, levelId, points);
		}

		/// <summary>
		/// Unlike CreatePipe, fills in no ids: every id goes to CreatePlaceholder as given.
		/// </summary>
		public Autodesk.Revit.DB.Plumbing.Pipe CreatePipePlaceHolder(ElementId pipeTypeId, ElementId systemTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
		{
			return Autodesk.Revit.DB.Plumbing.Pipe.CreatePlaceholder(m_workingDocument, systemTypeId, pipeTypeId, levelId, startPoint, endPoint);
		}

		/// <summary>
		/// Level and system type default as in CreatePipe, but the fallback system type is the
		/// first MechanicalSystemType.
		/// </summary>
		public Autodesk.Revit.DB.Mechanical.Duct CreateDuct(ElementId ductTypeId, ElementId systemTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
		{
			if (levelId == ElementId.InvalidElementId)
			{
				levelId = GetFirstLevelId();
			}

			if (systemTypeId == null || systemTypeId == ElementId.InvalidElementId)
			{
				systemTypeId = GetFirstSystemTypeId();
			}

			return Autodesk.Revit.DB.Mechanical.Duct.Create(m_workingDocument, systemTypeId, ductTypeId, levelId, startPoint, endPoint);
		}

		/// <summary>
		/// Uses the same defaults as CreatePipe, with the system type from
		/// GetFirstDuctSystemTypeId; the flex duct's point list is just the two end points.
		/// </summary>
		public FlexDuct CreateFlexDuct(ElementId ductTypeId, ElementId systemTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
		{
			if (levelId == ElementId.InvalidElementId)
			{
				levelId = GetFirstLevelId();
			}

			if (systemTypeId == null || systemTypeId == ElementId.InvalidElementId)
			{
				systemTypeId = GetFirstDuctSystemTypeId();
			}

			IList<XYZ> points = new List<XYZ>();
			points.Add(startPoint);
			points.Add(endPoint);

			return FlexDuct.Create(m_workingDocument, systemTypeId, ductTypeId, levelId, points);
		}

		/// <summary>
		/// Fills in no ids, as in CreatePipePlaceHolder.
		/// </summary>
		public Autodesk.Revit.DB.Mechanical.Duct CreateDuctPlaceHolder(ElementId ductTypeId, ElementId systemTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
		{
			return Autodesk.Revit.DB.Mechanical.Duct.CreatePlaceholder(m_workingDocument, systemTypeId, ductTypeId, levelId, startPoint, endPoint);
		}

		public CableTray CreateCableTray(ElementId cableTrayTypeId, XYZ startPoint, XYZ endPoint, ElementId levelId)
		{
			// Places a cable tray of the specified cable tray type between the specified points using the specified level.
			return CableTray.Create(m_workingDocument, cableTrayTypeId, startPoint, endPoint, levelId);
		}

		/// <summary>
		/// Returns null for a missing curve, view, wire type or connector. It also returns null for
		/// an unbound curve, which has no finite points to tessellate.
		/// </summary>
		public Wire CreateWire(Curve curve, View view, Connector startConnector, Connector endConnector, WireType wireType, WiringType wiringType)
		{
			if (curve == null || view == null || wireType == null || startConnector == null || endConnector == null)
				return null;

			if (!curve.IsBound)
				return null;

			IList<XYZ> xYZs = curve.Tessellate();

			// Creates a new wire through the tessellated curve points, between the two connectors.
			return Wire.Create(m_workingDocument, wireType.Id, view.Id, wiringType, xYZs, startConnector, endConnector);
		}

		/// <summary>
		/// Both overloads build the sketch plane in m_workingDocument: this one from a geometric
		/// plane, the next from a planar face reference.
		/// </summary>
		public SketchPlane CreateSketchPlane(FamilyItemFactory familyItemFactory, Autodesk.Revit.DB.Plane plane)
		{
			return SketchPlane.Create(m_workingDocument, plane);
		}

		public SketchPlane CreateSketchPlane(FamilyItemFactory familyItemFactory, Reference planarFaceReference)
		{
			return SketchPlane.Create(m_workingDocument, planarFaceReference);
		}

		/// <summary>
		/// Throws ArgumentNullException on a null symbol instead of returning null. The symbol's id
		/// is passed as the title block type of the new sheet.
		/// </summary>
		public ViewSheet CreateViewSheet(FamilySymbol familySymbol)
		{
			if (familySymbol == null)
			{
				throw new System.ArgumentNullException("familySymbol");
			}

			ElementId id = familySymbol.Id;

			return ViewSheet.Create(m_workingDocument, id);
		}

		public ViewDrafting CreateDraftingView(Autodesk.Revit.DB.ElementId viewFamilyTypeId)
		{
			return ViewDrafting.Create(m_workingDocument, viewFamilyTypeId);
		}

		/// <summary>
		/// Builds TextNoteOptions from the arguments and creates the note with a wrap width when
		/// textNoteWidth is positive, or without one otherwise. It then shifts the note according
		/// to the vertical alignment flags. view is dereferenced, so it must not be null.
		/// </summary>
		public TextNote CreateTextNote(Autodesk.Revit.DB.TextNoteType textNoteType, View view, string text, XYZ position, XYZ xDirection, XYZ normal, double textNoteWidth, TextAlignFlags textAlignFlags)
		{
			TextNote textNote = null;
			Autodesk.Revit.DB.TextNoteOptions kw = new Autodesk.Revit.DB.TextNoteOptions();

			if (textNoteType != null)
				kw.TypeId = textNoteType.Id;

			// Horizontal flags are checked in the order right, left, center, so flags containing
			// both TEF_ALIGN_RIGHT and TEF_ALIGN_LEFT align right. With none set, the options'
			// default alignment is kept.
			if ((textAlignFlags & TextAlignFlags.TEF_ALIGN_RIGHT) == TextAlignFlags.TEF_ALIGN_RIGHT)
				kw.HorizontalAlignment = Autodesk.Revit.DB.HorizontalTextAlignment.Right;
			else if ((textAlignFlags & TextAlignFlags.TEF_ALIGN_LEFT) == TextAlignFlags.TEF_ALIGN_LEFT)
				kw.HorizontalAlignment = Autodesk.Revit.DB.HorizontalTextAlignment.Left;
			else if ((textAlignFlags & TextAlignFlags.TEF_ALIGN_CENTER) == TextAlignFlags.TEF_ALIGN_CENTER)
				kw.HorizontalAlignment = Autodesk.Revit.DB.HorizontalTextAlignment.Center;

			kw.KeepRotatedTextReadable = true;

			// The rotation is the angle from the X axis to xDirection, measured around normal, so
			// normal must be non-zero and xDirection must lie in the plane it defines.
			kw.Rotation = XYZ.BasisX.AngleOnPlaneTo(xDirection, normal);

			if (textNoteWidth > 0)
				textNote = Autodesk.Revit.DB.TextNote.Create(m_workingDocument, view.Id, position, textNoteWidth, text, kw);
			else
				textNote = Autodesk.Revit.DB.TextNote.Create(m_workingDocument, view.Id, position, text, kw);

			if (textNote != null)
			{
				// Position, base point.
				textNote.Location.Move(new Autodesk.Revit.DB.XYZ(0, 0, 0));
				// The shift direction swaps the X and Y components of xDirection; for example,
				// xDirection (1,0,0) gives (0,1,0).
				Autodesk.Revit.DB.XYZ direction = new XYZ(xDirection.Y, xDirection.X, xDirection.Z);
				double textHeight = textNote.Height;
				
				// A bottom flag moves the note by half its height times the view scale; for
				// example, height 0.01 at scale 100 moves it 0.5. A top flag moves it by the full
				// scaled height, and when both flags are set, both moves apply.
				if ((textAlignFlags & TextAlignFlags.TEF_ALIGN_BOTTOM) == TextAlignFlags.TEF_ALIGN_BOTTOM)
				{
					textNote.Location.Move(direction.Normalize().Multiply((0.5 * textHeight)*view.Scale));
				}

				if ((textAlignFlags & TextAlignFlags.TEF_ALIGN_TOP) == TextAlignFlags.TEF_ALIGN_TOP)
				{
					textNote.Location.Move(direction.Normalize().Multiply(textHeight * view.Scale));
				}

				// Handles pos not being valid for rotation 0 and HAT 0
				if (xDirection.Add(XYZ.BasisY.Negate()).IsZeroLength() && kw.HorizontalAlignment == HorizontalTextAlignment.Left)
				{
					BoundingBoxXYZ box = textNote.get_BoundingBox(view);
					// Applies only when xDirection equals +Y and the alignment is left. The note
					// then moves along xDirection by the bounding box's Y extent less a fixed
					// offset.
					textNote.Location.Move(xDirection.Normalize().Multiply((box.Max.Y - box.Min.Y) - 0.008202099737532808));
				}
			}

			return textNote;
		}
	}
}
