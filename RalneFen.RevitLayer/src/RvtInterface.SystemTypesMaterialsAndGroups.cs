/*
 * Wraps Revit API calls for MEP curves, system types, materials and groups behind static helpers.
 * Most lookups either scan a FilteredElementCollector for the first match or pass through a type
 * lookup. The system-type setters and getters share one pattern: a PipeDefDictionary entry in the
 * PipeTypeController turns a code into a name and an integer, which MepSystemController then uses.
 * The shape probe for curve types escalates in steps: first the type's shape parameter, then an
 * existing or temporary curve of that type, and last the connectors of the default elbow family.
 * The group and group-type helpers read, flatten or delete groups through the Document.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;

using Obsatia.Technics.Catalog;
using Material = Autodesk.Revit.DB.Material;

using RalneFen.Definitions;
using RalneFen.Logging;
using RalneFen.Revit20xx;
using RalneFen.Util;

using FilterNumericEquals = Autodesk.Revit.DB.FilterNumericEquals;
using FilterStringBeginsWith = Autodesk.Revit.DB.FilterStringBeginsWith;

namespace RalneFen.RevitLayer
{
    public static partial class RvtInterface
    {
        public static FlexDuct GetFirstFlexDuctUsingType(Document doc, FlexDuctType ductType)
        {
            // A null type returns null before any collector is built, so the filter below never
            // gets a null id.
            if (ductType == null)
                return null;

            //ElementParameterFilter som matcher pa flexDuct / alle duct som har flexDuct tilknyttet
            var provider = new ParameterValueProvider(new ElementId((int)RevitBuiltInParameter.DUCT_TYPE_PARAM));
            // The id rule compares each flex duct's duct-type parameter for equality with
            // ductType.Id, so only flex ducts whose type is exactly this one pass.
            FilterNumericRuleEvaluator evaluator = new FilterNumericEquals();
            ElementParameterFilter parameterFilter =
                new ElementParameterFilter(
                    new FilterElementIdRule(provider, evaluator, ductType.Id)
                    );
            // FirstElement stops at the first flex duct that passes, and gives null when none
            // does; which instance comes first depends on the collector's order.
            return new FilteredElementCollector(doc).OfClass(typeof(FlexDuct)).WherePasses(parameterFilter).FirstElement() as FlexDuct;
        }

        /// <summary>
        /// Gets the current Junction-Type on this MepCurve/RoutingPreferenceManager.
        /// </summary>
        /// <param name="mepCurve"></param>
        /// <returns></returns>
        public static PreferredJunctionType GetJunctionType(MEPCurve mepCurve)
        {
            // Starts as the enum's default, so a null curve, a cable tray or a missing routing
            // preference manager all return that same value.
            var result = default(PreferredJunctionType);

            if (mepCurve == null)
                return result;

            // Cable trays return the default straight away, before their type is looked up.
            if (mepCurve is CableTray)
                return result;

            // The curve's type is fetched and cast to MEPCurveType so its RoutingPreferenceManager
            // can be read.
            var rpm = ((MEPCurveType)DocumentClasses.GetElement(mepCurve.Document, mepCurve.GetTypeId())).RoutingPreferenceManager;

            if (rpm == null)
                return result;

            var current = rpm.PreferredJunctionType;
            // The preference replaces the default only when its numeric value is above zero;
            // otherwise the default from the start is returned.
            if (current > 0)
                result = current;

            return result;
        }

        /// <summary>
        /// Scans every Pipe in the document and returns the first whose MEPSystem is a
        /// PipingSystem, or null when none is, including an empty document. The next four methods
        /// repeat this scan for ducts, cable trays, flex pipes and flex ducts.
        /// </summary>
        public static Pipe GetFirstPipeHavingPipingSystem(Document document)
        {
            Pipe result = null;

            var collector = new FilteredElementCollector(document).OfClass(typeof(Pipe));

            foreach (var item in collector)
            {
                // The pattern match also skips pipes whose MEPSystem is null, because a null never
                // matches a type pattern.
                if (item is Pipe pipe && pipe.MEPSystem is PipingSystem)
                {
                    result = pipe;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first Duct assigned to a MechanicalSystem, or null; the loop stops at the
        /// first match.
        /// </summary>
        public static Duct GetFirstDuctHavingMechanicalSystem(Document document)
        {
            Duct result = null;

            var collector = new FilteredElementCollector(document).OfClass(typeof(Duct));

            foreach (var item in collector)
            {
                if (item is Duct pipe && pipe.MEPSystem is MechanicalSystem)
                {
                    result = pipe;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first CableTray whose MEPSystem is an ElectricalSystem, or null.
        /// </summary>
        public static CableTray GetFirstcableTrayHavingElectricalSystem(Document document)
        {
            CableTray result = null;

            var collector = new FilteredElementCollector(document).OfClass(typeof(CableTray));

            foreach (var item in collector)
            {
                if (item is CableTray pipe && pipe.MEPSystem is ElectricalSystem)
                {
                    result = pipe;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first FlexPipe on a PipingSystem, or null.
        /// </summary>
        public static FlexPipe GetFirstFlexPipeHavingPipingSystem(Document document)
        {
            FlexPipe result = null;

            var collector = new FilteredElementCollector(document).OfClass(typeof(FlexPipe));

            foreach (var item in collector)
            {
                if (item is FlexPipe pipe && pipe.MEPSystem is PipingSystem)
                {
                    result = pipe;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first FlexDuct on a MechanicalSystem, or null.
        /// </summary>
        public static FlexDuct GetFirstFlexDuctHavingMechanicalSystem(Document document)
        {
            FlexDuct result = null;

            var collector = new FilteredElementCollector(document).OfClass(typeof(FlexDuct));

            foreach (var item in collector)
            {
                if (item is FlexDuct pipe && pipe.MEPSystem is MechanicalSystem)
                {
                    result = pipe;
                    break;
                }
            }

            return result;
        }


        /// <summary>
        /// Writes the size in ShapeDimension onto the curve's built-in size parameters; which
        /// parameters are written depends on whether the shape is round and on the curve class.
        /// </summary>
        public static void SetMepCurveDimensions(MEPCurve mepCurve, ShapeDimension dimension)
        {
            // A null curve or a null dimension leaves the curve unchanged.
            if (mepCurve == null || dimension.IsNull())
                return;

            // Every value is passed through m2F before it is written, so each parameter gets the
            // converted number and not the raw dimension.
            if (dimension.IsRound()) //Rund geometri
            {
                if (mepCurve is Pipe) //Rund Rør
                {
                    // A round pipe gets three writes (nominal, outer and inner diameter), where
                    // other round curves get just one.
                    SetParamValue(mepCurve, RevitBuiltInParameter.RBS_PIPE_DIAMETER_PARAM, dimension.Diameter.m2F());
                    SetParamValue(mepCurve, RevitBuiltInParameter.RBS_PIPE_OUTER_DIAMETER, dimension.OuterDiameter.m2F());
                    SetParamValue(mepCurve, RevitBuiltInParameter.RBS_PIPE_INNER_DIAM_PARAM, dimension.InnerDiameter.m2F());
                }
                else //Rund rund kanal
                {
                    // Round curves that are not Pipe (for example a round duct) receive only the
                    // generic curve diameter.
                    SetParamValue(mepCurve, RevitBuiltInParameter.RBS_CURVE_DIAMETER_PARAM, dimension.Diameter.m2F());
                }
            }
            else //Rektangulær geometri, oval eller kvadratisk geometri
            {
                // Shape is tested through its Value; a shape that is not round is treated as oval
                // only on an exact match with Shape.OvalValue, and every other shape takes the
                // height/width branch below.
                if (dimension.GetShape().Value == Shape.OvalValue) //Oval geometri
                {
                    SetParamValue(mepCurve, RevitBuiltInParameter.RBS_CURVE_OVAL_HEIGHT_PARAM, dimension.Height.m2F());
                    SetParamValue(mepCurve, RevitBuiltInParameter.RBS_CURVE_OVAL_WIDTH_PARAM, dimension.Width.m2F());
                }
                else //Rektangulær eller Kvadratisk geometri
                {
                    // Rectangular and square shapes share the curve height and width parameters.
                    SetParamValue(mepCurve, RevitBuiltInParameter.RBS_CURVE_HEIGHT_PARAM, dimension.Height.m2F());
                    SetParamValue(mepCurve, RevitBuiltInParameter.RBS_CURVE_WIDTH_PARAM, dimension.Width.m2F());
                }
            }
        }

        /// <summary>
        /// A piping-specific entry point that forwards to the code-based SetMepSystemType, so it
        /// returns that method's result.
        /// </summary>
        public static bool SetPipingSystemType(Document doc, Pipe pipe, string pipeDefCode, PipeTypeController pipeTypeController)
        {
            return SetMepSystemType(doc, pipe, pipeDefCode, pipeTypeController);
        }

        /// <summary>
        /// Assigns a system type by id; the built-in parameter is chosen from the curve's class.
        /// </summary>
        public static bool SetMepSystemType(Document doc, MEPCurve mepCurve, ElementId mepSystemTypeId)
        {
            var result = false;

            // Piping is the default; every curve that is not Duct or FlexDuct uses the piping
            // system-type parameter.
            var bip = RevitBuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM;

            if (mepCurve is Duct || mepCurve is FlexDuct)
                bip = RevitBuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM;

            var param = mepCurve.GetParameter(bip);

            // Returns false when the parameter is missing or read-only; true means only that Set
            // was called.
            if (param != null && param.IsReadOnly == false)
            {
                // The result of Set is not checked, so true does not confirm the assignment was
                // accepted.
                param.Set(mepSystemTypeId);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Resolves pipeDefCode through the controller's dictionary and asks MepSystemController to
        /// set the curve's system type; returns false at each early exit.
        /// </summary>
        public static bool SetMepSystemType(Document doc, MEPCurve mepCurve, string pipeDefCode, PipeTypeController pipeTypeController)
        {
            var result = false;

            // An invalid or deleted curve stops here, before any dictionary lookup.
            if (mepCurve == null || !mepCurve.isValid())
                return result;

            if (string.IsNullOrEmpty(pipeDefCode))
                return result;


            var code = 0;
            var pipeName = string.Empty;
            // The dictionary value is a name/int pair; with a null controller or an unknown code,
            // pipeName stays empty and the method returns false.
            if (pipeTypeController != null && pipeTypeController.PipeDefDictionary.ContainsKey(pipeDefCode))
            {
                var keyvaluepair = pipeTypeController.PipeDefDictionary[pipeDefCode];
                pipeName = keyvaluepair.Key;
                code = keyvaluepair.Value;
            }

            // A dictionary entry whose name is empty also counts as not found.
            if (string.IsNullOrEmpty(pipeName))
                return result;

            var mepSystemController = new MepSystemController(doc);
            // The one name fills all three string arguments; e.g. an entry of ("A", 7) leads to
            // SetMepSystemType(curve, "A", "A", "A", 7).
            result = mepSystemController.SetMepSystemType(mepCurve, pipeName, pipeName, pipeName, code);

            return result;
        }

        /// <summary>
        /// Returns the curve's MEPCurveType, or null when the element is null, invalid or not an
        /// MEPCurve.
        /// </summary>
        public static MEPCurveType GetMepCurveType(Document doc, Element element)
        {
            MEPCurveType result = null;

            if (element == null || !element.isValid())
                return result;

            // The pattern both rejects elements that are not MEPCurve and binds the cast used for
            // GetTypeId below.
            if (!(element is MEPCurve pipe))
                return result;

            // The 'as' cast gives null if the type element is not an MEPCurveType.
            result = RevitHelper.GetElement(pipe.GetTypeId()) as MEPCurveType;

            return result;
        }

        /// <summary>
        /// Same code-to-name lookup as the setter, then isDuct picks a mechanical or a piping
        /// GetOrCreate call; returns null when the code cannot be resolved.
        /// </summary>
        public static MEPSystemType GetMepSystemType(Document doc, string pipeDefCode, bool isDuct, PipeTypeController pipeTypeController)
        {
            MEPSystemType result = null;

            if (string.IsNullOrEmpty(pipeDefCode))
                return result;

            var code = 0;
            var pipeName = string.Empty;
            // An unknown code or a null controller leaves pipeName empty, which ends the method
            // with null.
            if (pipeTypeController != null && pipeTypeController.PipeDefDictionary.ContainsKey(pipeDefCode))
            {
                var keyvaluepair = pipeTypeController.PipeDefDictionary[pipeDefCode];
                pipeName = keyvaluepair.Key;
                code = keyvaluepair.Value;
            }


            if (string.IsNullOrEmpty(pipeName))
                return result;


            var mepSystemController = new MepSystemController(doc);
            // Ducts go to the mechanical call and every other case goes to the piping call; both
            // receive the name three times and the integer code.
            if (isDuct)
                result = mepSystemController.GetOrCreateMechanicalSystemType(pipeName, pipeName, pipeName, code);
            else
                result = mepSystemController.GetOrCreatePipingSystemType(pipeName, pipeName, pipeName, code);

            return result;
        }

        /// <summary>
        /// Reads the system type of the system the curve is on, instead of resolving it from a
        /// code.
        /// </summary>
        public static MEPSystemType GetMepSystemType(Document doc, MEPCurve mepCurve)
        {
            MEPSystemType result = null;

            if (mepCurve == null || !mepCurve.isValid())
                return result;

            // A curve not yet connected to a system has a null MEPSystem and returns null.
            var pipeSystem = mepCurve.MEPSystem;

            if (pipeSystem == null || !pipeSystem.isValid())
                return result;

            var typeId = pipeSystem.GetTypeId();

            // An invalid type id returns null before any element lookup.
            if (typeId == ElementId.InvalidElementId)
                return result;

            // The 'as' cast gives null if the element found is not an MEPSystemType.
            result = RevitHelper.GetElement(typeId) as MEPSystemType;

            return result;
        }

        /// <summary>
        /// The piping-only form of the code-based getter: same dictionary lookup, always the piping
        /// GetOrCreate call.
        /// </summary>
        public static PipingSystemType GetPipingSystemType(Document doc, string pipeDefCode, PipeTypeController pipeTypeController)
        {
            PipingSystemType result = null;

            if (string.IsNullOrEmpty(pipeDefCode))
                return result;

            var code = 0;
            var pipeName = string.Empty;
            if (pipeTypeController != null && pipeTypeController.PipeDefDictionary.ContainsKey(pipeDefCode))
            {
                var keyvaluepair = pipeTypeController.PipeDefDictionary[pipeDefCode];
                pipeName = keyvaluepair.Key;
                code = keyvaluepair.Value;
            }


            if (string.IsNullOrEmpty(pipeName))
                return result;


            var mepSystemController = new MepSystemController(doc);
            result = mepSystemController.GetOrCreatePipingSystemType(pipeName, pipeName, pipeName, code);

            return result;
        }

        /// <summary>
        /// The mechanical-only form: same lookup, always the mechanical GetOrCreate call.
        /// </summary>
        public static MechanicalSystemType GetMechanicalSystemType(Document doc, string pipeDefCode, PipeTypeController pipeTypeController)
        {
            MechanicalSystemType result = null;

            if (string.IsNullOrEmpty(pipeDefCode))
                return result;

            var code = 0;
            var pipeName = string.Empty;
            if (pipeTypeController != null && pipeTypeController.PipeDefDictionary.ContainsKey(pipeDefCode))
            {
                var keyvaluepair = pipeTypeController.PipeDefDictionary[pipeDefCode];
                pipeName = keyvaluepair.Key;
                code = keyvaluepair.Value;
            }


            if (string.IsNullOrEmpty(pipeName))
                return result;


            var mepSystemController = new MepSystemController(doc);
            result = mepSystemController.GetOrCreateMechanicalSystemType(pipeName, pipeName, pipeName, code);

            return result;
        }

        /// <summary>
        /// Returns -1 if no SystemType
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="mepCurveType"></param>
        /// <returns></returns>
        public static int GetShapeValueForMepSystemType(Document doc, MEPCurveType mepCurveType)
        {
            // -1 is the "shape not determined" value; every successful path replaces it with a
            // ConnectorProfileType cast to int.
            var result = -1;

            // Duct types are probed in three steps: the shape text, then a real or temporary duct,
            // and then the elbow family if no duct could be obtained.
            if (mepCurveType is DuctType ductType)
            {
                // The shape parameter is read as text; the switch matches only the exact labels it
                // lists, so text in any other form falls through to the probing below.
                var shape = ParameterHelper.GetParameterValue(ductType, RevitBuiltInParameter.DUCT_SHAPE_PARAM, "") as string;
                switch (shape)
                {
                    case "Round Duct":
                        result = (int)ConnectorProfileType.Round;
                        break;
                    case "Rectangular Duct":
                        result = (int)ConnectorProfileType.Rectangular;
                        break;
                    case "Oval Duct":
                        result = (int)ConnectorProfileType.Oval;
                        break;
                }

                // A recognised label ends the method here, so no duct is searched for or created.
                if (result > -1)
                    return result;

                // An existing duct of this type is used first, so that nothing has to be created.
                var duct = GetFirstDuctUsingType(doc, ductType);

                var needsDelete = false;
                if (duct == null)
                {
                    // When no duct uses the type, a temporary one is created from the origin 0.1
                    // along X, with invalid ids for the last two arguments; any failure is
                    // swallowed and the duct stays null.
                    try
                    {
                        //Creating a duct to determine shape
                        duct = new Creation(doc).CreateDuct(mepCurveType.Id, ElementId.InvalidElementId, ElementId.InvalidElementId, XYZ.Zero, new XYZ(0.1, 0, 0));
                        // Only a duct created here is marked for deletion; an existing duct found
                        // above is never deleted.
                        needsDelete = true;
                    }
                    catch
                    {
                        /*ignore*/
                    }
                }

                // When no duct could be found or created, control skips this block and falls to
                // the elbow-family probe at the end.
                if (duct != null)
                {
                    try
                    {
                        // A positive diameter means round. If reading Diameter throws, the catch
                        // uses the first connector's shape, or Rectangular when there is none. A
                        // diameter of zero that does not throw leaves -1.
                        if (duct.Diameter > 0)
                        {
                            result = (int)ConnectorProfileType.Round;
                        }
                    }
                    catch
                    {
                        var connector = GetFirstConnector(duct, true);
                        if (connector != null)
                            result = (int)connector.Shape;
                        else
                            result = (int)ConnectorProfileType.Rectangular;
                    }

                    // The temporary duct is deleted before returning, whichever way the shape was
                    // decided.
                    if (needsDelete)
                        DocumentClasses.Delete(doc, duct);

                    return result;
                }
            }
            else if (mepCurveType is FlexDuctType flexDuctType)
            {
                // The flex duct probe runs like the duct one, but only two shape labels are known,
                // so an oval flex duct type gets no match from the switch.
                var shape = ParameterHelper.GetParameterValue(flexDuctType, RevitBuiltInParameter.DUCT_SHAPE_PARAM, "") as string;
                switch (shape)
                {
                    case "Flex Duct Round":
                        result = (int)ConnectorProfileType.Round;
                        break;
                    case "Flex Duct Rectangular":
                        result = (int)ConnectorProfileType.Rectangular;
                        break;
                }

                if (result > -1)
                    return result;

                // An existing flex duct of this type is preferred; GetFirstFlexDuctUsingType
                // returns null for a null type.
                var flexDuct = GetFirstFlexDuctUsingType(doc, flexDuctType);

                var needsDelete = false;
                if (flexDuct == null)
                {
                    //Creating a duct to determine shape
                    try
                    {
                        // The temporary flex duct uses the same 0.1 segment from the origin along
                        // X as the duct probe.
                        flexDuct = new Creation(doc).CreateFlexDuct(flexDuctType.Id, ElementId.InvalidElementId, ElementId.InvalidElementId, XYZ.Zero, new XYZ(0.1, 0, 0));
                        needsDelete = true;
                    }
                    catch (Exception e)
                    {
                        // Unlike the duct branch, a creation failure here is logged before falling
                        // through with a null flex duct.
                        Logging.Logging.ForApp("RalneFen").LogException(e);
                    }
                }

                if (flexDuct != null)
                {
                    try
                    {
                        // Same test as for ducts: a positive diameter is round, and a throwing
                        // Diameter falls back to the first connector.
                        if (flexDuct.Diameter > 0)
                        {
                            result = (int)ConnectorProfileType.Round;
                        }
                    }
                    catch
                    {
                        var connector = GetFirstConnector(flexDuct, true);
                        if (connector != null)
                            result = (int)connector.Shape;
                        else
                            result = (int)ConnectorProfileType.Rectangular;
                    }

                    // Only a flex duct created by this method is deleted.
                    if (needsDelete)
                        DocumentClasses.Delete(doc, flexDuct);

                    return result;
                }
            }

            // Reached by pipe and cable tray types, by any other curve type, and by duct types for
            // which no duct could be obtained; the default elbow fitting's family is checked.
            var elbowFamily = new PipeSettingsController(doc).GetDefaultElbowSymbol(mepCurveType);
            // Without a default elbow there is nothing left to probe, so -1 is returned.
            if (elbowFamily == null)
                return -1;

            // EditFamily opens the elbow's family document so its connector elements can be read.
            var famDoc = doc.EditFamily(elbowFamily.Family);
            var connectorElements = GetConnectorElements(famDoc);
            // A family with no connector elements returns -1.
            if (connectorElements == null || connectorElements.Count.Equals(0))
            {
                return -1;
            }

            // Only the first connector element decides the shape; the others are not examined.
            var firstConnectorElement = connectorElements.First();
            // A pipe connector counts as round.
            if (firstConnectorElement.IsPipeConnector()) //Cylinder
            {
                result = (int)ConnectorProfileType.Round;
            }
            else if (firstConnectorElement.IsDuctConnector())
            {
                // A duct connector supplies its own shape value through GetConnectorShapeValue.
                result = firstConnectorElement.GetConnectorShapeValue();
            }
            else //Bounding Box
            {
                // Any other connector kind is treated as rectangular.
                result = (int)ConnectorProfileType.Rectangular;
            }

            // The family document is closed without saving on this path, so the probe does not
            // change the family.
            famDoc.Close(false);
            return result;
        }

        #region Materialer

        /// <summary>
        /// Henter et materiale 
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Material GetMaterialByName(Document doc, string name)
        {
            // Returns null for a null or empty name, and when no material matches.
            Material result = null;

            if (string.IsNullOrEmpty(name))
                return result;
            
            // Every Material in the document is collected, and the name is compared in memory
            // rather than by a parameter filter.
            var elCol = new FilteredElementCollector(doc);
            elCol.OfClass(typeof(Material));
            // Names are compared after ToLower, so "Steel" and "STEEL" match; the loop below takes
            // the first match from this sequence.
            var maList = elCol.Where(e => e.Name.ToLower().Equals(name.ToLower())).Cast<Material>();
            if (maList != null)
            {
                foreach (var m in maList)
                {
                    if (m.Name.ToLower().Equals(name.ToLower()))
                    {
                        result = m;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returnerer en MaterialDef tilhørende et revit element eller et Materiale
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public static MaterialDefinition CreateDefinitionForMaterial(Material material)
        {
            // A null material gives a null definition instead of an empty one.
            if (material == null)
                return null;

            var m = new MaterialDefinition();
            // Id holds the element id's integer value, and the material name fills both
            // Description and MaterialName.
            m.Id = material.Id.IntegerValue;
            m.Description = material.Name;
            // The three colours are stored as "R,G,B" text through ColorToString.
            m.RGBColor = ColorToString(material.Color);
            m.SurfaceColor = ColorToString(material.GetMaterialSurfaceForegroundColor());
            m.CutPatternColor = ColorToString(material.GetMaterialCutForegroundColor());
            m.Shininess = material.Shininess;
            m.Smoothness = material.Smoothness;
            m.Transparency = material.Transparency;
            m.MaterialName = material.Name;
            
            return m;
        }

        public static string ColorToString(Color color)
        {
            // A null colour yields "0,0,0", the same text as pure black.
            var result = "0,0,0";

            if (color == null)
                return result;

            // Channels are joined with commas and no spaces; e.g. red 255, green 128, blue 0 gives
            // "255,128,0".
            result = color.Red + "," + color.Green + "," + color.Blue;

            return result;
        }

        #endregion


        #region Grupper

        /// <summary>
        /// Henter rekursivt alle elementd der er medlem af en gruppe også alle element i undergrupper.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="group"></param>
        /// <param name="allElementId"></param>
        /// <returns></returns>
        public static List<ElementId> GetGroupMembersRecursive(Document doc, Group group, List<ElementId> allElementId = null)
        {
            // The list is created only on the outermost call; recursive calls pass the same list
            // down, so all levels fill one result.
            if (allElementId == null)
                allElementId = new List<ElementId>();

            // The members are resolved to elements and copied with ToList before the loop starts.
            foreach (var el in group.GetMemberIds().Select(doc.GetElement).ToList())
            {
                // Nested groups are expanded rather than added, so the result holds only the ids
                // of elements that are not groups, at any depth. Members shared by several
                // subgroups can appear more than once.
                if (el is Group)
                    GetGroupMembersRecursive(doc, el as Group, allElementId);
                else
                    allElementId.Add(el.Id);
            }


            return allElementId;
        }

        /// <summary>
        /// Henter en dictionary over instans grupper i et revit dokument
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static Dictionary<string, Group> GetGroups(Document doc)
        {
            // The result is keyed by UniqueId, but only one instance per group name is kept.
            var result = new Dictionary<string, Group>();
            // Records which group names have already been added; this is what limits each name to
            // one entry.
            var listofgroup = new List<string>();
            var fec = new FilteredElementCollector(doc).OfClass(typeof(Group));
            // The cast in the foreach assumes the collector, filtered by class, yields only Group
            // elements.
            foreach (Group i in fec.ToElements())
            {
                // Groups without a Location are skipped; so are groups that are members of another
                // group (those with a valid GroupId).
                if (i.Location == null)
                {
                }
                else if (i.GroupId is ElementId && i.GroupId != ElementId.InvalidElementId)
                {
                }
                else
                {
                    // The first top-level instance met for a name wins. With three placed
                    // instances named "A", only the one the collector returns first is kept.
                    if (!listofgroup.Contains(i.Name))
                    {
                        // The key is UniqueId, not the name that was tested just above.
                        result.Add(i.UniqueId, i);
                        listofgroup.Add(i.Name);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Henter en dictionary over gruppe-typer i et revit dokument
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static Dictionary<string, GroupType> GetGroupTypes(Document doc)
        {
            // Every group type in the document is included, keyed by UniqueId.
            var result = new Dictionary<string, GroupType>();
            var fec = new FilteredElementCollector(doc).OfClass(typeof(GroupType));
            foreach (GroupType i in fec.ToElements())
            {
                // UniqueId differs for each element, so Add gets no duplicate keys here.
                result.Add(i.UniqueId, i); 
            }
            return result;
        }

        /// <summary>
        /// Sletter alle gruppe-typer som er true for ordet der søges pan i navn
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="beginsWith"></param>
        public static void DeleteGroupTypesBeginsWith(Document doc, string beginsWith)
        {
            // Deletes every group type whose name begins with the given text, without regard to
            // case.
            var fec = new FilteredElementCollector(doc).OfClass(typeof(GroupType));

            // The name rule is built on SYMBOL_NAME_PARAM; the final false argument makes the
            // begins-with test case-insensitive.
            var provider = new ParameterValueProvider(new ElementId((int)RevitBuiltInParameter.SYMBOL_NAME_PARAM)); 
            ElementParameterFilter parameterFilter =
                new ElementParameterFilter(
                    provider.GetFilterStringRule(new FilterStringBeginsWith(), beginsWith, false)
                    );
            // WherePasses narrows fec itself; the filter is applied when ToList reads the
            // collector below.
            fec.WherePasses(parameterFilter);

            // ToList reads all matches before the first deletion, so the loop runs over a fixed
            // snapshot. The elements are then ordered from the highest integer id to the lowest.
            var toDelete = (from GroupType i in fec.ToList() orderby i.Id.IntegerValue descending select i);
            foreach (var i in toDelete)
            {
                // Null entries and invalid ids are skipped instead of being passed to Delete.
                if (i == null)
                    continue;

                if (i.Id == ElementId.InvalidElementId)
                    continue;

                // Each type is deleted on its own through doc.Delete.
                doc.Delete(i.Id);
            }
        }

        /// <summary>
        /// Deletes every group type that has no placed groups; types whose Groups set is null are
        /// deleted too.
        /// </summary>
        public static void DeleteNotUsedGroupTypes(Document doc)
        {
            // ToElements builds the full list first, so deleting types during the loop does not
            // change what is being iterated.
            var fec = new FilteredElementCollector(doc).OfClass(typeof(GroupType));
            foreach (GroupType i in fec.ToElements())
            {
                // A type counts as unused when Groups is null or its Size is 0.
                if (i.Groups == null || i.Groups.Size == 0)
                    doc.Delete(i.Id);
            }
        }
        #endregion


        #region General

        /// <summary>
        /// Scopes the collector to the current selection when there is one, and otherwise to the
        /// whole document.
        /// </summary>
        public static FilteredElementCollector CreateFilteredElementCollector(Autodesk.Revit.UI.UIDocument UIDoc)
        {
            var doc = UIDoc.Document;
            // The selected ids come from the Selection helper built around the UI document.
            var ids = new Selection(UIDoc).GetSelectedIds();

            FilteredElementCollector collector = null;

            // The id-based collector constructor is used only when at least one id is selected; a
            // null or empty selection gives a whole-document collector.
            if (ids == null || ids.Count == 0)
            {
                collector = new FilteredElementCollector(doc);
            }
            else
            {
                collector = new FilteredElementCollector(doc, ids);
            }

            return collector;
        }

        public static FilteredElementCollector FilterBics(Document doc, BuiltInCategory[] bics)
        {
            // Builds a whole-document collector and passes it to the overload below.
            return FilterBics(new FilteredElementCollector(doc), bics);
        }

        public static FilteredElementCollector FilterBics(FilteredElementCollector filteredElementCollector, BuiltInCategory[] bics)
        {
            // Element types are excluded, so only instances of the given categories remain.
            filteredElementCollector.WhereElementIsNotElementType();

            var filterList = new List<ElementFilter>();

            foreach (var bic in bics)
            {
                filterList.Add(new ElementCategoryFilter(bic));
            }
            // The categories are OR-ed, so an element in any one of them passes; the passed
            // collector is narrowed in place and returned.
            var filter = new LogicalOrFilter(filterList);
            filteredElementCollector.WherePasses(filter);

            return filteredElementCollector;
        }

        #endregion
    }
}
