/*
 * Converts Revit MEP curves into catalog parts, creates text notes, finds or creates matching text
 * note types, copies nested family instances out as standalone instances, and queries save state
 * and loaded links. MepCurve2Part gathers length, dimension, a system code, an optional point list
 * and a pipe definition, then builds the part through a Segment. The text helpers all end in
 * Creation.CreateTextNote, and AddText wraps one such call in a SubTransaction, so an outer Revit
 * transaction must already be open. The GetTextNoteType overloads filter types by font, plain
 * style and optionally color, then pick one by height, or duplicate one when asked to.
 * ExplodeFamily uses CopyInstanceParameterValues to carry values onto each new instance.
 */
using System;
using System.Linq;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using RalneFen.Util;
using ClientFramework;
using RalneFen.Logging.Facade;
using RalneFen.Definitions.LogicalDefines;
using RalneFen.Definitions;
using RalneFen.Revit20xx;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using System.Linq.Expressions;
using System.Collections.Generic;
using Obsatia.Technics.Catalog;
using System.Windows.Forms;
using Obsatia.Technics.Catalog.Preferences;
using System.Windows;
using RalneFen.Util;
using ClientFramework;
using RalneFen.Logging.Facade;
using RalneFen.Definitions.LogicalDefines;
using RalneFen.Definitions;
using RalneFen.Revit20xx;
using Galritra.Util;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using System.Resources;
using System.Windows;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Interface to create and manipulate Revit Creations and document contents.
    /// </summary>
    public static partial class RvtInterface
    {

        /// <summary>
        /// Returns null, with pipeSystem left null, when the id is null or invalid or the element
        /// is not an MEPCurve. When no controller is given, a new PipeTypeController is built for
        /// the document on every call, so callers converting many curves can pass one in to reuse.
        /// </summary>
        public static Obsatia.Technics.Catalog.Part MepCurve2Part(Autodesk.Revit.DB.Document document, ElementId elementId, out PipeSystem pipeSystem, PipeTypeController pipeTypeController = null)           // Converts a MepCurver in a integrated Model to a FLEX Library Part
        {
            Obsatia.Technics.Catalog.Part part = null;
            pipeSystem = null;
            if (pipeTypeController == null)
            {
                pipeTypeController = new PipeTypeController(document);
            }

            if (elementId == null || elementId == ElementId.InvalidElementId)
            {
                return part;
            }

            Element revitElement = DocumentClasses.GetElement(document, elementId);
            if (revitElement is MEPCurve == false)
            {
                return part;
            }
            MEPCurve mepCurve = revitElement as MEPCurve;
            // The curve's location is read as a LocationCurve, and its curve supplies both the
            // length and, for splines, the tessellated points used further down.
            LocationCurve curveLocationCurve = mepCurve.Location as LocationCurve;

            //Parameters of Part
            Obsatia.Technics.Catalog.Segment segment = new Obsatia.Technics.Catalog.Segment(true);

            segment.Length = Util.Util.F2m(curveLocationCurve.Curve.Length);
            // Only a HermiteSpline location curve counts as flexible. Lines and arcs give a rigid
            // segment and skip both Flex regions.
            segment.IsFlexible = curveLocationCurve.Curve is HermiteSpline;

            // Prepare call to GetDimensionOfElement
            ElementInfo ei = new ElementInfo();
            // The same dimension is stored on the segment and used as a key in the controller
            // lookups below, so both must agree.
            var dim = ei.GetDimensionOfElement(elementId);
            segment.Dimension = dim;

            string dbcode = string.Empty;
            // A non-empty "dbcode" parameter on the curve's type wins. Each branch below asks the
            // controller, by type name and dimension, only when this value is null or empty.
            dbcode = (string)GetParameterValue(DocumentClasses.GetElement(mepCurve.Document, mepCurve.GetTypeId()), "dbcode");

            // Always get code from type name first
            if (mepCurve is Pipe)
            {
                var pipe = mepCurve as Pipe;
                if (string.IsNullOrEmpty(dbcode))
                {
                    dbcode = pipeTypeController.GetPipeSystemCodeForPipeType(pipe.PipeType.Name, dim);
                }
                segment.PipeSystem = new PipeSystem() { Code = dbcode };


            }
            else if (mepCurve is Duct)
            {
                var duct = mepCurve as Duct;
                if (string.IsNullOrEmpty(dbcode))
                {
                    dbcode = pipeTypeController.GetPipeSystemCodeForPipeType(duct.DuctType.Name, dim);
                }
            }
            else if (mepCurve is CableTray)
            {
                var cabletray = mepCurve as CableTray;
                if (string.IsNullOrEmpty(dbcode))
                {
                    // Unlike the other branches, the lookup key for a cable tray is the instance's
                    // own Name, not the name of its type.
                    dbcode = pipeTypeController.GetPipeSystemCodeForPipeType(cabletray.Name, dim);
                }
            }
            else if (mepCurve is FlexDuct)
            {
                var flexduct = mepCurve as FlexDuct;
                if (string.IsNullOrEmpty(dbcode))
                {
                    dbcode = pipeTypeController.GetPipeSystemCodeForPipeType(flexduct.FlexDuctType.Name, dim);
                }
            }
            else if (mepCurve is FlexPipe)
            {
                var flexpipe = mepCurve as FlexPipe;
                if (string.IsNullOrEmpty(dbcode))
                {
                    dbcode = pipeTypeController.GetPipeSystemCodeForPipeType(flexpipe.FlexPipeType.Name, dim);
                }
            }

            // no check here
            segment.PipeSystem = new PipeSystem() { Code = dbcode };

            #region Flex
            // Flex (Points)
            IList<XYZ> tesselatedGeometrySample = null;

            // On the flexible path the tessellated points are kept for the PTS display parameter
            // built later. Only a FlexDuct gets the "FL" subtype with parent "KAN"; a FlexPipe
            // keeps the segment's default type.
            if (segment.IsFlexible)
            {
                tesselatedGeometrySample = curveLocationCurve.Curve.Tessellate();
                segment.ChangeFlexible(true);
                segment.IsFlexible = curveLocationCurve.Curve is HermiteSpline;
                string subtypecode = "FL";
                if (mepCurve is FlexDuct)
                {
                    segment.SegmentType = new SubType() { Code = subtypecode };
                    segment.SegmentType.Parent = new Obsatia.Technics.Catalog.PartType() { Code = "KAN" };  // Flexible duct          
                }
            }
            #endregion Flex


            MEPSystemType systemType = null;
            // The duct system parameter is tried first and the piping one second. If neither
            // exists, or the id does not resolve to an MEPSystemType, systemType stays null and
            // null is what the controller receives.
            var systemParam = baseLess.GetParameter(mepCurve, RevitBuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM);
            if (systemParam == null)
            {
                systemParam = baseLess.GetParameter(mepCurve, RevitBuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
            }
            if (systemParam != null)
            {
                systemType = DocumentClasses.GetElement(document, systemParam.AsElementId()) as MEPSystemType;
            }

            string pipeDefCode = pipeTypeController.GetPipeDefForMepSystemType(systemType);
            if (string.IsNullOrEmpty(pipeDefCode) && mepCurve is CableTray)
            {
                // This fallback code applies only to cable trays and only when the controller
                // returned nothing for the system type.
                pipeDefCode = "KG-ALG";     // Default KG for CTA
            }
           
            var pipedef = new PipeDefinition() { Code = pipeDefCode };
            #region Copy Values
            // segment.PipeSystem was assigned just above, so this block always runs. With a
            // definition code the parent becomes a clone of it. Without one, an empty
            // PipeDefinition is used only when systemType is null; otherwise the parent is left
            // untouched. The out value comes from CloneValues of the segment's system.
            if (segment.PipeSystem != null)
            {
                if(pipedef != null && !string.IsNullOrEmpty(pipedef.Code))
                {
                    segment.PipeSystem.Parent = pipedef.CloneValues();
                }
                else if(pipedef == null || systemType == null)
                {
                    segment.PipeSystem.Parent = new PipeDefinition();
                }
                pipeSystem = segment.PipeSystem.CloneValues();
            }
            #endregion Copy Values

            #region Flex
            // Flex (Points)
            DisplayParameterCollection displayParams = null;
            if (tesselatedGeometrySample != null)
            {
                // Every point is stored relative to the first one, so the polygon starts at 0;0;0.
                // Each coordinate of the mXYZ is rounded to two decimals, e.g. 1.2345 gives
                // "1.23". ToString follows the current culture, so the decimal separator can be a
                // comma.
                XYZ p0 = tesselatedGeometrySample[0];   // FIRST POINT IN LIST! PROBLEM OTHERWISE!

                string[] pts = new string[tesselatedGeometrySample.Count];
                for (int j = 0; j < tesselatedGeometrySample.Count; j++)
                {
                    mXYZ mtesselatedGeometrySample = new mXYZ(tesselatedGeometrySample[j] - p0);
                    string ptstr = Math.Round(mtesselatedGeometrySample.X, 2).ToString() + ";" + Math.Round(mtesselatedGeometrySample.Y, 2).ToString() + ";" + Math.Round(mtesselatedGeometrySample.Z, 2).ToString();
                    pts[j] = ptstr;
                }
                DisplayParameter displayParam = new DisplayParameter("PTS", Obsatia.Technics.Catalog.ParameterType.Polygon, pts);
                displayParam.Description = "PTS";
                displayParams = new DisplayParameterCollection { displayParam };
            }
            #endregion Flex            

            // displayParams is null for non-flexible curves, so only spline curves carry the PTS
            // polygon. The part is then flagged as not coming from the database.
            part = segment.GetPart(displayParams);
            part.IsDBPart = false;
            return part;
        }


        #region Text

        /// <summary>
        /// AddText
        /// </summary>
        public static Autodesk.Revit.DB.TextNote AddText(Autodesk.Revit.DB.View view, Autodesk.Revit.DB.XYZ insXYZ,
                                       Autodesk.Revit.DB.XYZ dirXYZ, string text,
                                       Autodesk.Revit.DB.TextNoteType textNoteType,
                                       double charWidth, Autodesk.Revit.DB.TextAlignFlags textAlignFlags)
        {
            // Returns null without opening a sub-transaction when the view is null or the text is
            // empty.
            Autodesk.Revit.DB.TextNote textNote = null;
            if (view == null || string.IsNullOrEmpty(text))
            {
                return textNote;
            }
            // The width is the character width times the text length, passed through m2F. For
            // example, 0.002 and "ABCDE" give 0.01 before conversion. When charWidth is 0 or less,
            // -1 is passed, and AddTextNoteByType clamps it to 0.
            double width = -1;
            if (charWidth > 0)
            {
                width = Util.Util.m2F(charWidth * text.Length);
            }
            var doc = view.Document;
            using (SubTransaction subTrans = new SubTransaction(doc))
            {
                // start sub-transaction
                try
                {
                    subTrans.Start();

                    // The normal is always BasisZ and the depth is 0. The note uses the given
                    // type, not a type looked up by height.
                    textNote = AddTextNoteByType(doc, view, text, insXYZ, dirXYZ, Autodesk.Revit.DB.XYZ.BasisZ, textNoteType, width, textAlignFlags, 0);

                    // commit sub transaction
                    subTrans.Commit();
                }
                catch (Exception ex)
                {
                    // On failure the sub-transaction is rolled back if it started. The rethrown
                    // Exception carries only the message, so the original exception type and stack
                    // trace are lost to callers.
                    if (subTrans.HasStarted())
                        subTrans.RollBack();
                    throw new Exception(ex.Message);
                }
            }
            return textNote;
        }


        public static Autodesk.Revit.DB.TextNote AddTextNote(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View view, string text,
                                                             Autodesk.Revit.DB.XYZ position, Autodesk.Revit.DB.XYZ xDirection, Autodesk.Revit.DB.XYZ normal, double textHeight,
                                                             Autodesk.Revit.DB.TextAlignFlags textAlignFlags, double depth)
        {
            // Same as the colored overload below with no color, so only the text size is written
            // to the type.
            return AddTextNote(doc, view, text, position, xDirection, normal, textHeight, null, textAlignFlags, depth);
        }
        public static Autodesk.Revit.DB.TextNote AddTextNote(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View view, string text,
                                                             Autodesk.Revit.DB.XYZ position, Autodesk.Revit.DB.XYZ xDirection, Autodesk.Revit.DB.XYZ normal, double textHeight,
                                                             Autodesk.Revit.DB.Color textColor,
                                                             Autodesk.Revit.DB.TextAlignFlags textAlignFlags, double depth)
        {
            // The note is created with a null type and width 0. Size and color are then written to
            // textNote.Symbol, which is the note's type. Every other note that shares that type
            // changes with it.
            Autodesk.Revit.DB.TextNote textNote = new Creation(doc).CreateTextNote(null, view, text, position, xDirection, normal, 0, textAlignFlags);
            Autodesk.Revit.DB.TextElementType te = textNote.Symbol;
            SetParamValue(te, RevitBuiltInParameter.TEXT_SIZE, Util.Util.m2F(textHeight));

            // The color is packed as red + green·256 + blue·65536. For example, (255,0,0) gives
            // 255 and (0,0,255) gives 16711680. This is the integer form compared against
            // LINE_COLOR in GetTextNoteType.
            if (textColor != null)
                SetParamValue(te, RevitBuiltInParameter.LINE_COLOR, GetIntColorFromRevitColor(textColor));
            return textNote;
        }
        public static Autodesk.Revit.DB.TextNote AddTextNoteByName(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View view, string text,
                                                             Autodesk.Revit.DB.XYZ position, Autodesk.Revit.DB.XYZ xDirection, Autodesk.Revit.DB.XYZ normal,
                                                             string textTypeName, Autodesk.Revit.DB.TextAlignFlags textAlignFlags, double depth)
        {

            // Delegates with a width of 0.
            return AddTextNoteByName(doc, view, text, position, xDirection, normal, textTypeName, 0, textAlignFlags, depth);
        }
        public static Autodesk.Revit.DB.TextNote AddTextNoteByName(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View view, string text,
                                                             Autodesk.Revit.DB.XYZ position, Autodesk.Revit.DB.XYZ xDirection, Autodesk.Revit.DB.XYZ normal,
                                                             string textTypeName, double textNoteWidth,
                                                             Autodesk.Revit.DB.TextAlignFlags textAlignFlags, double depth)
        {
            // A negative width is raised to 0. Any exception from the name lookup is swallowed, so
            // an unknown name leads to CreateTextNote receiving a null type.
            textNoteWidth = Math.Max(textNoteWidth, 0);
            Autodesk.Revit.DB.TextNoteType textNoteType = null;
            try
            {
                textNoteType = GetTextNoteType(doc, textTypeName);
            }
            catch (Exception)
            {
            }

            return new Creation(doc).CreateTextNote(textNoteType, view, text, position, xDirection, normal, textNoteWidth, textAlignFlags);
        }
        public static Autodesk.Revit.DB.TextNote AddTextNoteByType(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View view, string text,
                                                             Autodesk.Revit.DB.XYZ position, Autodesk.Revit.DB.XYZ xDirection, Autodesk.Revit.DB.XYZ normal,
                                                             Autodesk.Revit.DB.TextNoteType textNoteType,
                                                             Autodesk.Revit.DB.TextAlignFlags textAlignFlags, double depth)
        {
            return AddTextNoteByType(doc, view, text, position, xDirection, normal, textNoteType, 0, textAlignFlags, depth);
        }
        public static Autodesk.Revit.DB.TextNote AddTextNoteByType(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View view, string text,
                                                             Autodesk.Revit.DB.XYZ position, Autodesk.Revit.DB.XYZ xDirection, Autodesk.Revit.DB.XYZ normal,
                                                             Autodesk.Revit.DB.TextNoteType textNoteType, double textNoteWidth,
                                                             Autodesk.Revit.DB.TextAlignFlags textAlignFlags, double depth)
        {
            // A negative width is raised to 0. The type is passed through unchanged, including
            // null.
            textNoteWidth = Math.Max(textNoteWidth, 0);
            return new Creation(doc).CreateTextNote(textNoteType, view, text, position, xDirection, normal, textNoteWidth, textAlignFlags);
        }


        /// <summary>
        /// Two passes. First, candidates are the types with the requested font and no bold, italic
        /// or underline; if none qualify, all types are used. Second, the first candidate whose
        /// TEXT_SIZE equals m2F(textHeight) exactly is returned. Otherwise, if createNonExisting is
        /// set, a type is found by generated name or duplicated from the first type. Returns null
        /// when no type matches and creation is off, or when the document has no text note types.
        /// </summary>
        public static Autodesk.Revit.DB.TextNoteType GetTextNoteType(Autodesk.Revit.DB.Document doc, string fontName, double textHeight, bool createNonExisting)
        {
            Autodesk.Revit.DB.TextNoteType textType = null;
            bool found = false;
            var collector = new Autodesk.Revit.DB.FilteredElementCollector(doc);
            var ids = collector.OfClass(typeof(Autodesk.Revit.DB.TextNoteType)).ToElementIds();
            IList<Autodesk.Revit.DB.TextNoteType> listOfTypesForFont = new List<Autodesk.Revit.DB.TextNoteType>();
            IList<Autodesk.Revit.DB.TextNoteType> listOfAllFonts = new List<Autodesk.Revit.DB.TextNoteType>();
            foreach (var id in ids)
            {
                Autodesk.Revit.DB.TextNoteType type = DocumentClasses.GetElement(doc, id) as Autodesk.Revit.DB.TextNoteType;
                if (type != null)
                {
                    // A null or empty font name accepts every type without checking style. With a
                    // font name, condition starts false, so a type that lacks the TEXT_FONT
                    // parameter is excluded. A missing style parameter leaves the earlier result
                    // standing.
                    var condition = fontName == "" || fontName == null;
                    if (!condition)
                    {
                        var paramf = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_FONT);
                        if (paramf != null)
                        {
                            condition = paramf.AsString().ToLower() == fontName.ToLower();
                        }
                        if (condition)
                        {
                            var paramBold = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_STYLE_BOLD);
                            if (paramBold != null)
                                condition = paramBold.AsInteger() == 0;
                        }
                        if (condition)
                        {
                            var paramItalic = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_STYLE_ITALIC);
                            if (paramItalic != null)
                                condition = paramItalic.AsInteger() == 0;
                        }
                        if (condition)
                        {
                            var paramUnderline = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_STYLE_UNDERLINE);
                            if (paramUnderline != null)
                                condition = paramUnderline.AsInteger() == 0;
                        }
                    }
                    if (condition)
                    {
                        listOfTypesForFont.Add(type);
                    }
                    listOfAllFonts.Add(type);
                }
            }
            if (listOfTypesForFont.Count == 0)
            {
                listOfTypesForFont = listOfAllFonts;
            }
            foreach (Autodesk.Revit.DB.TextNoteType type in listOfTypesForFont)
            {
                var paramHeight = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_SIZE);
                // The height check is exact double equality against the converted height. A stored
                // size that differs only by rounding will not match, and the code falls through to
                // creation.
                if (paramHeight != null && paramHeight.AsDouble() == Util.Util.m2F(textHeight))
                {
                    textType = type;
                    found = true;
                    break;
                }
            }
            if (!found && listOfAllFonts.Count > 0 && listOfAllFonts[0] != null)
            {
                if (createNonExisting)
                {
                    // The generated name puts the height in front of the font. For example, 2.5
                    // and "Arial" give "2.5 mm Arial", and a culture that prints "2,5" still
                    // yields "2.5". With no font name it is just "2.5 mm".
                    if (fontName != null && fontName != "")
                        fontName = textHeight.ToString().Replace(",", ".") + " mm " + fontName;
                    else
                        fontName = textHeight.ToString().Replace(",", ".") + " mm";

                    // The name match is exact and case-sensitive, unlike the font comparison
                    // above. A type found by name is returned as it is, even though its size
                    // failed the height check.
                    textType = listOfAllFonts.Where(item => item.Name.Equals(fontName)).FirstOrDefault();
                    if (textType == null)
                    {
                        // The new type is a duplicate of the first type the collector returned, so
                        // it keeps that type's font and styles. Only TEXT_SIZE is set here.
                        // Duplicate changes the document, so a transaction must be open.
                        var type = listOfAllFonts[0].Duplicate(fontName) as Autodesk.Revit.DB.TextNoteType;
                        if (type != null)
                        {
                            var param = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_SIZE);
                            param.Set(Util.Util.m2F(textHeight));

                            textType = type;
                        }
                    }
                }
            }
            return textType;
        }
        /// <summary>
        /// Works like the overload without a color, with LINE_COLOR also required to equal
        /// textColor (the packed integer form). With an empty font name the first pass skips the
        /// color check, but the height pass still demands it, even on the all-types fallback.
        /// </summary>
        public static Autodesk.Revit.DB.TextNoteType GetTextNoteType(Autodesk.Revit.DB.Document doc, string fontName, double textHeight, int textColor, bool createNonExisting)
        {
            Autodesk.Revit.DB.TextNoteType textType = null;
            bool found = false;
            var collector = new Autodesk.Revit.DB.FilteredElementCollector(doc);
            var ids = collector.OfClass(typeof(Autodesk.Revit.DB.TextNoteType)).ToElementIds();
            IList<Autodesk.Revit.DB.TextNoteType> listOfTypesForFont = new List<Autodesk.Revit.DB.TextNoteType>();
            IList<Autodesk.Revit.DB.TextNoteType> listOfAllFonts = new List<Autodesk.Revit.DB.TextNoteType>();
            foreach (var id in ids)
            {
                Autodesk.Revit.DB.TextNoteType type = DocumentClasses.GetElement(doc, id) as Autodesk.Revit.DB.TextNoteType;
                if (type != null)
                {
                    var condition = fontName == "" || fontName == null;
                    if (!condition)
                    {
                        var paramf = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_FONT);
                        if (paramf != null)
                        {
                            condition = paramf.AsString().ToLower() == fontName.ToLower();
                        }
                        if (condition)
                        {
                            var paramBold = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_STYLE_BOLD);
                            if (paramBold != null)
                                condition = paramBold.AsInteger() == 0;
                        }
                        if (condition)
                        {
                            var paramItalic = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_STYLE_ITALIC);
                            if (paramItalic != null)
                                condition = paramItalic.AsInteger() == 0;
                        }
                        if (condition)
                        {
                            var paramUnderline = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_STYLE_UNDERLINE);
                            if (paramUnderline != null)
                                condition = paramUnderline.AsInteger() == 0;
                        }
                        if (condition)
                        {
                            var paramTextColor = baseLess.GetParameter(type, RevitBuiltInParameter.LINE_COLOR);
                            if (paramTextColor != null)
                                condition = paramTextColor.AsInteger() == textColor;
                        }
                    }
                    if (condition)
                    {
                        listOfTypesForFont.Add(type);
                    }
                    listOfAllFonts.Add(type);
                }
            }
            if (listOfTypesForFont.Count == 0)
            {
                listOfTypesForFont = listOfAllFonts;
            }

            foreach (Autodesk.Revit.DB.TextNoteType type in listOfTypesForFont)
            {
                var paramHeight = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_SIZE);
                var paramCol = baseLess.GetParameter(type, RevitBuiltInParameter.LINE_COLOR);
                if (paramHeight != null && paramHeight.AsDouble() == Util.Util.m2F(textHeight) && paramCol != null && paramCol.AsInteger() == textColor)
                {
                    textType = type;
                    found = true;
                    break;
                }
            }
            if (!found && listOfAllFonts.Count > 0 && listOfAllFonts[0] != null)
            {
                if (createNonExisting)
                {
                    if (fontName != null && fontName != "")
                        fontName = textHeight.ToString().Replace(",", ".") + " mm " + fontName;
                    else
                        fontName = textHeight.ToString().Replace(",", ".") + " mm";
                    // The color integer is appended to the generated name. For example, height
                    // 2.5, "Arial" and red give "2.5 mm Arial 255", so types that differ only in
                    // color get distinct names.
                    fontName = fontName + " " + textColor.ToString();
                    textType = listOfAllFonts.Where(item => item.Name.Equals(fontName)).FirstOrDefault();
                    if (textType == null)
                    {
                        // The duplicate gets both the requested size and color. As in the other
                        // overload, font and styles come from the first type.
                        var type = listOfAllFonts[0].Duplicate(fontName) as Autodesk.Revit.DB.TextNoteType;
                        if (type != null)
                        {
                            var paramHeight = baseLess.GetParameter(type, RevitBuiltInParameter.TEXT_SIZE);
                            paramHeight.Set(Util.Util.m2F(textHeight));
                            var paramCol = baseLess.GetParameter(type, RevitBuiltInParameter.LINE_COLOR);
                            paramCol.Set(textColor);
                            textType = type;
                        }
                    }
                }
            }
            return textType;
        }


        /// <summary>
        /// Matches names case-insensitively and returns the first hit in collector order. A null or
        /// empty name returns the first text note type found. Returns null if none match.
        /// </summary>
        private static Autodesk.Revit.DB.TextNoteType GetTextNoteType(Autodesk.Revit.DB.Document doc, string textTypeName)
        {
            Autodesk.Revit.DB.TextNoteType textType = null;
            var collector = new Autodesk.Revit.DB.FilteredElementCollector(doc);
            var ids = collector.OfClass(typeof(Autodesk.Revit.DB.TextNoteType)).ToElementIds();
            foreach (var id in ids)
            {
                Autodesk.Revit.DB.TextNoteType type = DocumentClasses.GetElement(doc, id) as Autodesk.Revit.DB.TextNoteType;
                if (type != null)
                {
                    if (textTypeName == null || textTypeName == "")
                    {
                        textType = type;
                        break;
                    }
                    else if (type.Name.ToLower() == textTypeName.ToLower())
                    {
                        textType = type;
                        break;
                    }
                }
            }
            return textType;
        }

        /// <summary>
        /// Packs the RGB bytes into one integer, with red in the low byte and blue in the third
        /// byte.
        /// </summary>
        private static int GetIntColorFromRevitColor(Autodesk.Revit.DB.Color color)
        {
            return color.Red * (int)Math.Pow(2, 0) + color.Green * (int)Math.Pow(2, 8) + color.Blue * (int)Math.Pow(2, 16);
        }

        #endregion Text


        #region Family
        /// <summary>
        /// Use this function to explode nested family instances.
        ///  eg. wallwashers inside family Truss
        /// </summary>
        /// <param name="famInstance"></param>
        /// <returns>A list of family instances which are the explodes of the given family instance</returns>
        public static IList<FamilyInstance> ExplodeFamily(FamilyInstance famInstance)
        {
            // Returns null, not an empty list, when the instance is null or has no subcomponents.
            // Each nested FamilyInstance is placed again at the origin of its total transform,
            // with the same symbol, no host, non-structural, and BasisX as the reference
            // direction. The nested instances are left in place, and the caller must hold an open
            // transaction.
            List<FamilyInstance> ret = null;
            if (famInstance != null)
            {
                var doc = famInstance.Document;
                var componentIds = famInstance.GetSubComponentIds();
                if (componentIds != null && componentIds.Count > 0)
                {
                    ret = new List<FamilyInstance>();
                    foreach (var id in componentIds)
                    {
                        var fi = DocumentClasses.GetElement(doc, id) as FamilyInstance;
                        if (fi != null)
                        {
                            var ft_fi = fi.GetTotalTransform();
                            FamilyInstance fi_new = doc.Create.NewFamilyInstance(ft_fi.Origin, fi.Symbol, ft_fi.BasisX,
                                                                                 null, StructuralType.NonStructural);
                            // Offset is skipped, presumably because the new instance's position
                            // already comes from the transform.
                            CopyInstanceParameterValues(fi, fi_new, true);
                            ElementTransformUtils.MoveElement(doc, fi_new.Id, new XYZ());
                            ret.Add(fi_new);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Copy the valuesof the the instance parameters from soure instance to target instance
        /// </summary>
        /// <param name="sourceInstance"></param>
        /// <param name="targetInstance"></param>
        /// <param name="skipOffsetParam"></param>
        public static void CopyInstanceParameterValues(FamilyInstance sourceInstance, FamilyInstance targetInstance, bool skipOffsetParam)
        {
            // Each source parameter is matched on the target by definition; any exception there is
            // ignored. The target is then looked up by name when that fails. The skip test applies
            // only to an InternalDefinition named exactly "Offset", and only when skipOffsetParam
            // is true.
            foreach (Parameter param in baseLess.GetParameters(sourceInstance))
            {
                var definition = param.Definition;
                Parameter paramFamInstance = null;
                try
                {
                    paramFamInstance = targetInstance.get_Parameter(definition);
                }
                catch (Exception) { }

                if (paramFamInstance == null)
                {
                    paramFamInstance = baseLess.GetParameter(targetInstance, param.Definition.Name);
                }

                string s = definition.Name;
                bool skip = false;
                if (skipOffsetParam)
                {
                    if (definition is InternalDefinition)
                    {
                        if(s == "Offset")
                            skip = true;
                    }
                }
                if (!skip)
                    CopyParameterValue(param, paramFamInstance);
            }
        }

        #endregion Family

        /// <summary>
        /// Check if document has been saved yet.
        /// </summary>
        /// <returns></returns>
        public static Boolean ProjectSaved()
        {
            // An empty PathName means the document has never been saved. The check reads the
            // global RevObj document, not a document passed in by the caller.
            return !(String.IsNullOrEmpty(RevitLayerGlobal.RevObj.Document.PathName));
        }

        /// <summary>
        /// Fetch list of linked elements
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public static IList<RevitLinkInstance> GetLinkedDocuments(Document document)
        {
            // Returns an empty list for a null document.
            IList<RevitLinkInstance> listLinks = new List<RevitLinkInstance>();

            if (document == null)
            {
                return listLinks;
            }

            FilteredElementCollector sourcesOfDocument = new FilteredElementCollector(document).WhereElementIsNotElementType();
            sourcesOfDocument.OfCategory(BuiltInCategory.OST_RvtLinks);

            foreach (Element element in sourcesOfDocument.ToElements())
            {
                RevitLinkInstance link = element as RevitLinkInstance;

                // Links whose Document is null are left out. A link is also skipped when its
                // RevitLinkType is not loaded, so only loaded link instances reach the result.
                // Each link Id is added at most once.
                if (link != null && link.Document != null)
                {
                    RevitLinkType linkType = document.GetElement(link.GetTypeId()) as RevitLinkType;

                    if(!RevitLinkType.IsLoaded(document, linkType.Id))
                        continue;

                    if(listLinks.Where(item => item.Id == link.Id).FirstOrDefault() == null)
                        listLinks.Add(link);
                }
            }

            return listLinks;
        }
    }
}
