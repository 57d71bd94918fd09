/*
 * Converts between Revit MEP curve types (pipes, flexible pipes, ducts, flexible ducts and cable
 * trays) and PipeSettingsDefinition objects, in both directions. On import, the public GetOrCreate
 * methods first load the definition's fitting families through InsertFamilyContainers, which
 * writes the loaded symbols' ids into the matching routing rules. The _internal methods then find
 * a type by name, or duplicate a fallback type, and apply its name, manufacturer, dbcode,
 * material, segment, fittings or routing rules, and parameter values. On export,
 * GetPipeSettingsDefinition reads a type's fittings, segments, rules and duct sizes back into a
 * definition, and can save each fitting family as an .rfa file in the temp folder. Sizes in
 * definitions are in mm and are converted with Unit at each boundary. The import path edits the
 * document through Duplicate, Create, parameter sets and rule changes, so it needs an open Revit
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;

using RalneFen.General;
using RalneFen.Definitions;
using RalneFen.IO;
using RalneFen.Revit20xx;
using RalneFen.Util;
using RalneFen.Logging;
using RalneFen.WinRegistry;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Holds one document, and every lookup, duplication and rule change goes to that document. The
    /// exception is duct size handling, which reads and writes the document held by
    /// RevitLayerGlobal.RevObj.
    /// </summary>
    public class PipeSettingsHelper
    {
        /// <summary>
        /// Set once by the constructor. Every FilteredElementCollector in this class runs on this
        /// document.
        /// </summary>
        private Document m_document;
        /// <summary>
        /// Base location written into exported FamilyContainer.Path values. It is built once per
        /// instance from Global.BlobSettings.CacheBlob, so a later change to that setting does not
        /// reach a helper that already exists.
        /// </summary>
        private string m_familyContainerBaseURL = Global.BlobSettings.CacheBlob + "PipeSettingsDefinition/Families/";

        public PipeSettingsHelper( Document doc)
        {
            m_document = doc;
        }

        /// <summary>
        /// Entry point for pipe and flexible pipe definitions. The lookup at the top only matters
        /// when family loading fails. In that case an error is shown and the looked-up type, which
        /// may be a fallback with a different name, is returned unchanged. When there are no family
        /// containers, or all of them load, the result comes from GetOrCreatePipeType_internal,
        /// which repeats the lookup and builds the named type. A null definition returns null.
        /// </summary>
        public MEPCurveType GetOrCreatePipeType(PipeSettingsDefinition pipeSettingsDefinition)
        {
            MEPCurveType pipeType = null;
            if( pipeSettingsDefinition == null)
                return null;

            if( pipeSettingsDefinition.IsFlex)
                pipeType = GetFlexPipeType( pipeSettingsDefinition.PipeTypeName);
            else
                pipeType = GetPipeType( pipeSettingsDefinition.PipeTypeName);

            // The short-circuit order matters. InsertFamilyContainers runs only when containers
            // exist, and it must run before the internal method so that routing rules already
            // carry the ids of the freshly loaded fitting symbols.
            if( pipeSettingsDefinition.FamilyContainers == null || pipeSettingsDefinition.FamilyContainers.Count.Equals(0) || InsertFamilyContainers( pipeSettingsDefinition))
            {
                pipeType = GetOrCreatePipeType_internal(pipeSettingsDefinition);
            }
            else
            {
                // The message is a localized format string filled with the localized word for a
                // pipe type. Nothing is thrown, so the caller still receives the type found above.
                ErrorHandling.ShowDefaultError(string.Format(RalneFen.General.Resources.RalneFenResourceManager.GetResourceString("ErrorLoadingFamilyForPipeType", Global.Language), RalneFen.General.Resources.RalneFenResourceManager.GetResourceString("PipeType", Global.Language)));
            }

            return pipeType;
        }

        /// <summary>
        /// Finds a PipeType whose name equals name, ignoring case with ordinal comparison. When
        /// name is null or empty, or no type matches, it returns the first PipeType in the document
        /// instead, and that type can carry a different name. GetOrCreatePipeType_internal relies
        /// on this to pick a type to duplicate. The result is null only when the document has no
        /// PipeType at all.
        /// </summary>
        public PipeType GetPipeType( string name)
        {
            PipeType pipeType = null;

            FilteredElementCollector elements = new FilteredElementCollector(m_document);
            elements.OfClass(typeof(PipeType));

            if( !string.IsNullOrEmpty(name))
            {
                // get by name
                IEnumerable<Element> check = elements.Where(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
                if( check != null)
                {
                    foreach( Element elementtype in check)
                    {
                        pipeType = elementtype as PipeType;
                        // The name is checked again after the cast. The first element that is a
                        // PipeType with a matching name wins, so among names that differ only in
                        // case, the collector's first one is returned.
                        if( pipeType != null && string.Equals(pipeType.Name, name, StringComparison.OrdinalIgnoreCase))
                            return pipeType;
                    }
                }
            }

            // no match just use the first element type
            pipeType = elements.FirstElement() as PipeType;
            return pipeType;
        }

        /// <summary>
        /// Same search as GetPipeType, but for FlexPipeType: a case-insensitive name match first,
        /// otherwise the first flexible pipe type in the document, or null when there is none.
        /// </summary>
        public FlexPipeType GetFlexPipeType(string name)
        {
            FlexPipeType pipeType = null;

            FilteredElementCollector elements = new FilteredElementCollector(m_document);
            elements.OfClass(typeof(FlexPipeType));

            if (!string.IsNullOrEmpty(name))
            {
                // get by name
                IEnumerable<Element> check = elements.Where(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
                if (check != null)
                {
                    foreach (Element elementtype in check)
                    {
                        pipeType = elementtype as FlexPipeType;
                        if (pipeType != null && string.Equals(pipeType.Name, name, StringComparison.OrdinalIgnoreCase))
                            return pipeType;
                    }
                }
            }

            // no match just use the first element type
            pipeType = elements.FirstElement() as FlexPipeType;
            return pipeType;
        }

        /// <summary>
        /// Picks the lookup by kind: ducts (flexible or not, with the definition's Shape), then
        /// cable trays, then pipes (flexible or not). Those lookups can fall back to a type with
        /// another name, so the result is dropped unless its name equals PipeTypeName ignoring
        /// case. The caller therefore gets null rather than a substitute. Nothing is created or
        /// changed.
        /// </summary>
        public MEPCurveType GetExistingMepCurveType(PipeSettingsDefinition pipeSettingsDefinition)
        {
            MEPCurveType pipeType = null;
            if (pipeSettingsDefinition == null)
                return pipeType;

            // IsDuct is tested before IsCableTray, so a definition with both flags set is handled
            // as a duct.
            if (pipeSettingsDefinition.IsDuct)
            {
                if (pipeSettingsDefinition.IsFlex)
                    pipeType = GetFlexDuctType(pipeSettingsDefinition.PipeTypeName, pipeSettingsDefinition.Shape);
                else
                    pipeType = GetDuctType(pipeSettingsDefinition.PipeTypeName, pipeSettingsDefinition.Shape);
            }
            else if (pipeSettingsDefinition.IsCableTray)
            {
                // GetCableTrayType is called with its default Ladder shape, and it returns null
                // for an empty name.
                pipeType = GetCableTrayType(pipeSettingsDefinition.PipeTypeName);
            }
            else
            {
                if (pipeSettingsDefinition.IsFlex)
                    pipeType = GetFlexPipeType(pipeSettingsDefinition.PipeTypeName);
                else
                    pipeType = GetPipeType(pipeSettingsDefinition.PipeTypeName);
            }

            // only consider exact match on 'PipeTypeName'
            if (pipeType != null && !string.Equals(pipeType.Name, pipeSettingsDefinition.PipeTypeName, StringComparison.OrdinalIgnoreCase))
            {
                pipeType = null;
            }

            return pipeType;
        }

        /// <summary>
        /// Duct counterpart of GetOrCreatePipeType: it loads the family containers, then builds the
        /// type with GetOrCreateDuctType_internal. If loading fails, the localized error is shown
        /// and the type from the first lookup is returned without changes. That lookup can be a
        /// fallback matched only by shape.
        /// </summary>
        public MEPCurveType GetOrCreateDuctType(PipeSettingsDefinition pipeSettingsDefinition)
        {
            MEPCurveType ductType = null;
            if (pipeSettingsDefinition == null)
                return null;

            if (pipeSettingsDefinition.IsFlex)
                ductType = GetFlexDuctType(pipeSettingsDefinition.PipeTypeName, pipeSettingsDefinition.Shape);
            else
                ductType = GetDuctType(pipeSettingsDefinition.PipeTypeName, pipeSettingsDefinition.Shape);

            if (pipeSettingsDefinition.FamilyContainers == null || pipeSettingsDefinition.FamilyContainers.Count.Equals(0) || InsertFamilyContainers(pipeSettingsDefinition))
            {
                ductType = GetOrCreateDuctType_internal(pipeSettingsDefinition);
            }
            else
            {
                ErrorHandling.ShowDefaultError(string.Format(RalneFen.General.Resources.RalneFenResourceManager.GetResourceString("ErrorLoadingFamilyForPipeType", Global.Language), RalneFen.General.Resources.RalneFenResourceManager.GetResourceString("Ducttype", Global.Language)));
            }

            return ductType;
        }

        /// <summary>
        /// Cable tray counterpart with the same flow. The error text reuses the duct type resource
        /// word. The preliminary lookup uses the Ladder default, and its result is kept only when
        /// family loading fails.
        /// </summary>
        public MEPCurveType GetOrCreateCableTrayType(PipeSettingsDefinition pipeSettingsDefinition){
            MEPCurveType ductType = null;
            if (pipeSettingsDefinition == null)
                return null;

            ductType = GetCableTrayType(pipeSettingsDefinition.PipeTypeName);

            if (pipeSettingsDefinition.FamilyContainers == null || pipeSettingsDefinition.FamilyContainers.Count.Equals(0) || InsertFamilyContainers(pipeSettingsDefinition))
            {
                ductType = GetOrCreateCableTrayType_internal(pipeSettingsDefinition);
            }
            else
            {
                ErrorHandling.ShowDefaultError(string.Format(RalneFen.General.Resources.RalneFenResourceManager.GetResourceString("ErrorLoadingFamilyForPipeType", Global.Language), RalneFen.General.Resources.RalneFenResourceManager.GetResourceString("Ducttype", Global.Language)));
            }

            return ductType;
        }

        /// <summary>
        /// Looks up a type by name over all DuctType elements, ignoring shape, and falls back to
        /// the first DuctType. GetOrCreateDuctType_internal and GetExistingMepCurveType call the
        /// two-argument overload instead, which also checks shape.
        /// </summary>
        public DuctType GetDuctType( string name)
        {
            DuctType ductType = null;

            FilteredElementCollector elements = new FilteredElementCollector(m_document);
            elements.OfClass(typeof(DuctType));

            if (!string.IsNullOrEmpty(name))
            {
                // get by name
                IEnumerable<Element> check = elements.Where(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
                if (check != null)
                {
                    foreach (Element elementtype in check)
                    {
                        ductType = elementtype as DuctType;
                        if (ductType != null && string.Equals(ductType.Name, name, StringComparison.OrdinalIgnoreCase))
                            return ductType;
                    }
                }
            }

            // no match just use the first element type
            ductType = elements.FirstElement() as DuctType;
            return ductType;
        }

        /// <summary>
        /// Returns a FlexDuctType whose name matches ignoring case and whose shape equals
        /// shapeValue, as reported by RvtInterface.GetShapeValueForMepSystemType. Failing that, it
        /// takes the first flexible duct type with that shape, whatever its name.
        /// </summary>
        public FlexDuctType GetFlexDuctType(string name, int shapeValue)
        {
            FlexDuctType ductType = null;

            FilteredElementCollector elements = new FilteredElementCollector(m_document);
            elements.OfClass(typeof(FlexDuctType));

            if (!string.IsNullOrEmpty(name))
            {
                // get by name
                IEnumerable<Element> check = elements.Where(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
                if (check != null)
                {
                    foreach (Element elementtype in check)
                    {
                        ductType = elementtype as FlexDuctType;
                        // This comparison uses ToLower, which follows the current culture, unlike
                        // the ordinal comparison in the Where above. A name that matches but has a
                        // different shape is skipped.
                        if (ductType != null && ductType.Name.ToLower().Equals(name.ToLower()) )
                        {
                            int shape = RvtInterface.GetShapeValueForMepSystemType(m_document, ductType);
                            if (shape.Equals(shapeValue))
                                return ductType;
                        }
                    }
                }
            }

            // Fallback by shape only. If this loop also finds nothing, the method returns whatever
            // the name loop last cast into ductType. That is a name match of the wrong shape, or
            // null when no name matched.
            foreach (FlexDuctType ductTypeItem in elements.ToElements().Cast<FlexDuctType>() )
            {
                if ( RvtInterface.GetShapeValueForMepSystemType(m_document, ductTypeItem) == shapeValue)
                {
                    ductType = ductTypeItem;
                    return ductType;
                }
            }

            return ductType;
        }

        #region use familycontainers to insert familires

        /// <summary>
        /// Loads each container's fitting family symbol into the document and refreshes its lookup
        /// table. It then writes the symbol id into the first routing rule that still has an
        /// invalid id and the same family and type names, ignoring case. Returns true only when
        /// every container counts as inserted. A missing or empty container list returns false,
        /// although callers test for that case before calling.
        /// </summary>
        private bool InsertFamilyContainers( PipeSettingsDefinition pipeSettingsDefinition)
        {
            bool inserted = false;

            if( pipeSettingsDefinition == null || pipeSettingsDefinition.FamilyContainers == null || pipeSettingsDefinition.FamilyContainers.Count.Equals(0))
                return inserted;

            List<string> insertedFamilyNames = new List<string>();
            // When this setting reads false, part data is cleared from every container before
            // loading, so no part JSON reaches the fittings.
            bool partDataVar = Convert.ToBoolean(DalrivikRegistry.GetRegValue("Settings\\Managed\\PipeType", "AddPartDataToPipeTypeFittings", "true"));
            foreach( FamilyContainer familyContainer in pipeSettingsDefinition.FamilyContainers)
            {
                // The key is "Family - Type". A repeated key is added again without reloading, so
                // duplicates still count towards the final total. Example: containers A, A and B,
                // where A loads and B fails, leave two keys for three containers, so the result is
                // false.
                string c = string.Format("{0} - {1}", familyContainer.FamilyName, familyContainer.TypeName);
                if( insertedFamilyNames.Contains(c))
                {
                    insertedFamilyNames.Add( c);
                    continue;
                }
                if (!partDataVar)
                {
                    // This edits the caller's FamilyContainer object, so the cleared PartJSON
                    // stays on the definition after the call.
                    familyContainer.PartJSON = string.Empty;
                }
                // A load failure is only logged. The container is not counted, which makes the
                // whole method return false.
                FamilySymbol fittingSymbol = FamilyContainerHelper.LoadFamilySymbol( m_document, familyContainer);
                if (fittingSymbol != null)
                {
                    // update fittingSymbol lookuptable
                    FamilyContainerHelper.UpdateLookupTable(fittingSymbol, familyContainer, false);
                    // update the routing rule definition - add the fittingsymbol id
                    insertedFamilyNames.Add( c);

                    foreach (RoutingRuleDefinition routingRuleDefinition in pipeSettingsDefinition.RoutingRules)
                    {
                        // Only rules with no id yet are filled, and the loop stops at the first
                        // match. A second rule naming the same family and type keeps its invalid
                        // id, because the repeated key skips this block.
                        // CreateRoutingPreferenceRule later resolves such a rule by name.
                        if (routingRuleDefinition.IdInt.Equals(ElementId.InvalidElementId.IntegerValue) && string.Equals(routingRuleDefinition.FamilyName, familyContainer.FamilyName, StringComparison.OrdinalIgnoreCase) && string.Equals(routingRuleDefinition.TypeName, familyContainer.TypeName, StringComparison.OrdinalIgnoreCase))
                        {
                            routingRuleDefinition.IdInt = fittingSymbol.Id.IntegerValue;
                            break;
                        }
                    }
                }
                else
                    Logging.Logging.ForApp("RalneFen").LogText("Create pipetype", string.Format("Loading of familysymbol {0} failed", familyContainer.FamilyName+"-"+ familyContainer.TypeName));
            }

            // any test failed - just inactivate the insert of family containers
            inserted = insertedFamilyNames.Count.Equals(pipeSettingsDefinition.FamilyContainers.Count);

            return inserted;
        }

        #endregion

        /// <summary>
        /// Tests whether the duct size settings already list a nominal size for shapeValue.
        /// shapeValue must be 0, 1 or 2 and is cast straight to DuctShape, so a size of 0 or a
        /// shape outside that range returns false. The mm value is converted to internal units and
        /// compared by exact double equality, so a size counts as present only if it converts to
        /// the identical value. The settings come from RevitLayerGlobal.RevObj.Document rather than
        /// this helper's document.
        /// </summary>
        private bool HasDuctSize(double sizeInMM, int shapeValue)
        {
            bool valid = false;
            if (sizeInMM.Equals(0.0d) || shapeValue > 2 || shapeValue < 0)
                return valid;
            

            DuctSizeSettings ductSizeSettings = DuctSizeSettings.GetDuctSizeSettings(RevitLayerGlobal.RevObj.Document);
            DuctShape ductShape = (DuctShape)shapeValue;
            // baseLess.GetDuctSizes supplies the sizes for the shape, and only NominalDiameter is
            // kept from each.
            List<double> sizes = baseLess.GetDuctSizes(ductSizeSettings, ductShape).Cast<MEPSize>().Select(s => s.NominalDiameter).ToList();
            valid = sizes.Contains(Unit.ConvertToAPI(sizeInMM, RevitDisplayUnitType.appDU_MillimetersU));
            return valid;
        }

        /// <summary>
        /// Builds a map from a size label to MEPSize for the given shape, keeping only sizes
        /// flagged UsedInSizeLists. The label is the nominal diameter in mm, rounded to one decimal
        /// and formatted with the current culture: 250.04 mm becomes "250", and 12.5 mm becomes
        /// "12.5" or "12,5". Two sizes that round to the same label make Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private Dictionary<string, MEPSize> GetAvailableDuctSizes(int shapeValue)
        {
            Dictionary<string, MEPSize> sizes = new Dictionary<string, MEPSize>();
            PipeSegmentController controller = new PipeSegmentController(m_document);
            foreach( MEPSize size in controller.GetDuctSizes(shapeValue))
            {
                if (size.UsedInSizeLists)
                    sizes.Add(Math.Round(Unit.ConvertFromAPI(RevitDisplayUnitType.appDU_MillimetersU, size.NominalDiameter),1).ToString(), size);
            }
            return sizes;
        }



        #region pipe, duct and cabletray

        /// <summary>
        /// Builds or reuses the pipe type named by PipeTypeName. Duct definitions are refused, and
        /// a rigid pipe needs a PipeSegmentDefinition; both cases return null. When a type with the
        /// exact name, ignoring case, already exists, it is returned as is, with no material, rules
        /// or parameters applied. Otherwise the lookup's fallback type is duplicated under the new
        /// name and set up in this order: name, manufacturer, dbcode, material, schedule type and
        /// segment, routing rules, parameter values.
        /// </summary>
        internal MEPCurveType GetOrCreatePipeType_internal( PipeSettingsDefinition pipeSettingsDefinition)
        {
            if (pipeSettingsDefinition == null || (pipeSettingsDefinition.PipeSegmentDefinition == null && !pipeSettingsDefinition.IsFlex))
                return null;

            if (pipeSettingsDefinition.IsDuct)
            {
                return null;
            }

            // does pipesystem exist ?
            MEPCurveType pipeType = null;

            if (pipeSettingsDefinition.IsFlex)
                pipeType = GetFlexPipeType(pipeSettingsDefinition.PipeTypeName);
            else
                pipeType = GetPipeType(pipeSettingsDefinition.PipeTypeName);
             
            
            // Null here means the document has no pipe type of the requested kind to duplicate.
            if (pipeType == null) return pipeType;
          
            // if pipetype exist with another name (duplicated)
            if( !pipeType.Name.ToLower().Equals(pipeSettingsDefinition.PipeTypeName.ToLower()))
            {
                // Duplicate returns an ElementType. The cast keeps the MEPCurveType API, with its
                // routing preference manager and fitting slots, available for the setup below.
                pipeType = pipeType.Duplicate(pipeSettingsDefinition.PipeTypeName) as MEPCurveType;
              
                // set name and collaps shared prameters
                Parameter param = baseLess.GetParameter( pipeType, RevitBuiltInParameter.SYMBOL_NAME_PARAM);
                if (param != null)
                    param.Set(pipeSettingsDefinition.PipeTypeName);

                // set Manufacturer
                if (!string.IsNullOrEmpty(pipeSettingsDefinition.Manufacturer))
                {
                    // The manufacturer is stored in the Uniformat description parameter, and
                    // GetPipeSettingsDefinition reads the same parameter back on export.
                    Parameter paraManufacturer = baseLess.GetParameter(pipeType, RevitBuiltInParameter.UNIFORMAT_DESCRIPTION);
                    if (paraManufacturer != null)
                        paraManufacturer.Set(pipeSettingsDefinition.Manufacturer);
                }

                // Gets or creates the shared text parameter "dbcode" in the group
                // "151_GalritraParameters" and writes PipeSystemCode into it. When the parameter
                // cannot be obtained, no code is written.
                Parameter databaseCode = ParameterHelper.GetOrCreateElemSharedParam(pipeType, "dbcode", "Database reference code", "151_GalritraParameters", RevitParameterType.String, true, false, true);
                if (databaseCode != null)
                {
                    ParameterHelper.SetElementParameter(pipeType, "dbcode", pipeSettingsDefinition.PipeSystemCode);
                }

                // The material name comes from the segment definition, or failing that from a
                // product feature of the first family container.
                string materialName = GetMaterialNameFromSettingsDefinition(pipeSettingsDefinition);
                Material material = GetMaterialByName(materialName);
                // An exact match by name, ignoring case, is reused. Otherwise a material is
                // created from the stored definition when there is one, or a plain material with
                // this name, unless the type is flexible and the name is empty.
                if (material != null && material.Name.Equals(materialName, StringComparison.InvariantCultureIgnoreCase))
                {
                    //no need to create the material
                }
                else if (!pipeSettingsDefinition.IsFlex || !string.IsNullOrEmpty(materialName))
                {
                    if (pipeSettingsDefinition.MaterialDefinition != null)
                    {
                        // The stored material definition is renamed to the resolved name before
                        // use, which changes the caller's definition object.
                        pipeSettingsDefinition.MaterialDefinition.MaterialName = materialName;
                        DBClasses dbClasses = new DBClasses(m_document);
                        ElementId materialId = dbClasses.GetOrCreateMaterial(pipeSettingsDefinition.MaterialDefinition);
                        material = DocumentClasses.GetElement(m_document, materialId) as Material;
                    }
                    else
                    {
                        material = RevitHelper.GetElement(m_document, Material.Create(m_document, materialName)) as Material;
                    }
                }
                
                PipeScheduleType scheduleType = null;
                Autodesk.Revit.DB.Plumbing.PipeSegment pipeSegment = null;
                // setup segment - only for pipes
                if (!pipeSettingsDefinition.IsFlex)
                {
                    // An empty schedule type name defaults to the pipe type name, so
                    // GetPipeScheduleType creates a schedule type of that name if none exists.
                    // PipeSegmentDefinition is non-null on this branch, because the opening guard
                    // rejects rigid pipes that have none.
                    if (pipeSettingsDefinition.PipeSegmentDefinition != null && string.IsNullOrEmpty(pipeSettingsDefinition.PipeSegmentDefinition.PipeScheduleTypeName))
                        pipeSettingsDefinition.PipeSegmentDefinition.PipeScheduleTypeName = pipeSettingsDefinition.PipeTypeName;

                    scheduleType = GetPipeScheduleType( pipeSettingsDefinition.PipeSegmentDefinition.PipeScheduleTypeName);
                }
                
                // part of flow setup
                if (!pipeSettingsDefinition.IsFlex)
                {
                    // A segment cannot be made without a material and a schedule type, so the type
                    // is returned here. At this point it is already duplicated, named and tagged,
                    // but it has no routing rules or parameter values.
                    if (material == null || scheduleType == null)
                        return pipeType;

                    // An existing segment is looked up by the name "material - schedule", the same
                    // pattern that is written to a new segment's description below.
                    pipeSegment = GetSegment(material, scheduleType);
          
                    // A segment is created only when size definitions exist. GetMepSizes converts
                    // each mm size to internal units, and the roughness is also given in mm and
                    // converted.
                    if (pipeSegment == null && pipeSettingsDefinition.PipeSegmentDefinition.MepSizeDefinitions != null)
                    {
                        ICollection<MEPSize> mepSizes = GetMepSizes(pipeSettingsDefinition.PipeSegmentDefinition);
                        pipeSegment = Autodesk.Revit.DB.Plumbing.PipeSegment.Create(m_document, material.Id,  scheduleType.Id, mepSizes);
                        pipeSegment.Roughness = Unit.ConvertToAPI(pipeSettingsDefinition.PipeSegmentDefinition.RoughNess, RevitDisplayUnitType.appDU_MillimetersU);
                        pipeSegment.Description = string.Format("{0} - {1}", material.Name, scheduleType.Name);
                    }
                }
                
                // setup routing preference
                if (pipeSettingsDefinition.IsFlex)
                {
                    // Flexible types have fixed fitting slots instead of rule lists, so the slots
                    // are emptied and then refilled from the definition by SetRoutingRules.
                    ClearRoutingPreferenceRules(pipeType);
                    SetRoutingRules(pipeType, pipeSettingsDefinition);
                }
                else
                {
                    // preferred junction type
                    ClearRoutingPreferenceRules(pipeType);
                    // Every rule has just been removed before the preferred junction type is set.
                    // The cast relies on TMJunctionType values matching PreferredJunctionType
                    // values.
                    RoutingPreferenceManager routingPreferenceManager = pipeType.RoutingPreferenceManager;
                    
                    routingPreferenceManager.PreferredJunctionType = (PreferredJunctionType)pipeSettingsDefinition.PreferredJunctionType;
                    // Rules are added in the definition's order. RevitVersion is compared as a
                    // string, so "2013" sorts before "2014" and reducer rules are skipped on that
                    // version.
                    foreach (RoutingRuleDefinition routingRuleDefinition in pipeSettingsDefinition.RoutingRules)
                    {
                        // reducer 2014 and up - only
                        if (routingRuleDefinition.GroupType.Equals(TMRoutingPreferenceRuleGroupType.Reducer) && RalneFen.General.Global.RevitVersion.CompareTo("2014") < 0)
                            continue;
                        // A segment rule with no id yet takes the id of the segment found or
                        // created above. This writes into the caller's definition. When no segment
                        // exists, the rule is later resolved by name in
                        // CreateRoutingPreferenceRule.
                        if( routingRuleDefinition.GroupType.Equals(TMRoutingPreferenceRuleGroupType.Segment) && routingRuleDefinition.IdInt.Equals(ElementId.InvalidElementId.IntegerValue) && pipeSegment != null)
                        {
                            routingRuleDefinition.IdInt = pipeSegment.Id.IntegerValue;
                        }
                        // A rule whose part cannot be resolved comes back null and is skipped
                        // without any log entry.
                        RoutingPreferenceRule routingPreferenceRule = CreateRoutingPreferenceRule(routingRuleDefinition);
                        if (routingPreferenceRule != null)
                        {
                            try
                            {
                                if (RalneFen.General.Global.RevitVersion.CompareTo("2014") < 0 && routingRuleDefinition.GroupType.Equals(TMRoutingPreferenceRuleGroupType.Reducer ))
                                    continue;
                                // The TM group type is cast by value to Revit's group type. An
                                // ArgumentException from AddRule is logged, and the remaining
                                // rules are still added.
                                routingPreferenceManager.AddRule((RoutingPreferenceRuleGroupType)routingRuleDefinition.GroupType, routingPreferenceRule);
                            }
                            catch (Autodesk.Revit.Exceptions.ArgumentException ex)
                            {
                                Logging.Logging.ForApp("RalneFen").LogException(ex);
                            }
                        }
                    }
                }

                // write parameters
                SetMepCurveTypeParameters(pipeType, pipeSettingsDefinition);
            }
            
            return pipeType;
        }

        /// <summary>
        /// Returns the segment's MaterialName when it is set. Otherwise it returns the value of the
        /// first material feature of the first family container's ProductSource, or an empty
        /// string. Only the first container is consulted, even when later ones carry products.
        /// </summary>
        private string GetMaterialNameFromSettingsDefinition( PipeSettingsDefinition pipeSettingsDefinition)
        {
            string materialName = string.Empty;
            if (pipeSettingsDefinition == null)
                return materialName;

            if (pipeSettingsDefinition.PipeSegmentDefinition != null)
                materialName = pipeSettingsDefinition.PipeSegmentDefinition.MaterialName;
            
            if (string.IsNullOrEmpty(materialName))
            {
                //  get from family first containder
                ProductFeature material = null;
                if (pipeSettingsDefinition.FamilyContainers != null && pipeSettingsDefinition.FamilyContainers.Count > 0)
                {
                    FamilyContainer familyContainer = pipeSettingsDefinition.FamilyContainers.First();
                    if (familyContainer.ProductSource != null)
                    {
                        material = GetMaterialFeature(familyContainer.ProductSource);
                    }
                }

                if (material != null)
                    materialName = material.Value;
                
            }

            return materialName;
        }

        /// <summary>
        /// Returns the first feature, in the product's own order, whose ID is one of the four
        /// listed codes. All four codes are treated alike, so the scan stops at the first hit.
        /// Returns null when the product or its feature list is null or empty, or when no feature
        /// matches.
        /// </summary>
        private ProductFeature GetMaterialFeature(Product product)
        {
            ProductFeature materialFeature = null;
            if (product == null || product.Features == null || product.Features.Count.Equals(0))
                return materialFeature;

            //check severalsmethods for getting material feature first - starts with most frequent method
            foreach (ProductFeature word in product.Features)
            {
                switch (word.ID)
                {
                    case "EF002169":
                    case "EF025616":
                    case "EF025617":
                    case "EF022461":
                        materialFeature = word;
                        break;
                    default:
                        break;
                }
                if (materialFeature != null)
                    break;
            }

            return materialFeature;
        }

        /// <summary>
        /// Duct version of the pipe builder. Non-duct definitions return null, and a null lookup
        /// result means nothing suitable was found to duplicate. Missing duct sizes are added to
        /// the document's size settings before the name check. They are therefore added even when
        /// an existing type of that name is returned unchanged.
        /// </summary>
        internal MEPCurveType GetOrCreateDuctType_internal( PipeSettingsDefinition pipeSettingsDefinition)
        {
            if (pipeSettingsDefinition == null)
                return null;

            if (!pipeSettingsDefinition.IsDuct)
            {
                return null;
            }

            // does pipesystem exist ?
            MEPCurveType ductType = null;
            if (pipeSettingsDefinition.IsFlex)
                ductType = GetFlexDuctType(pipeSettingsDefinition.PipeTypeName, pipeSettingsDefinition.Shape);
            else
                ductType = GetDuctType(pipeSettingsDefinition.PipeTypeName, pipeSettingsDefinition.Shape);

            if (ductType == null) return ductType;

            // set up size list before creating the mep curve type
            if (pipeSettingsDefinition.DuctSizeDefinitions != null && pipeSettingsDefinition.DuctSizeDefinitions.Count > 0)
            {
                // The controller works on RevitLayerGlobal.RevObj.Document, the same document
                // HasDuctSize reads.
                PipeSegmentController controller = new PipeSegmentController(RevitLayerGlobal.RevObj.Document);
                foreach (DuctSizeDefinition size in pipeSettingsDefinition.DuctSizeDefinitions)
                {
                    // Each size definition is in mm and carries its own shape, and only sizes not
                    // yet listed are added.
                    if (!HasDuctSize(size.Size, size.Shape))
                    {
                        double sizeInMM = Unit.ConvertToAPI(size.Size, RevitDisplayUnitType.appDU_MillimetersU);
                        // The converted value serves as the nominal, inner and outer diameter
                        // alike. Both flags are true, so the size is used both in size lists and
                        // in sizing.
                        MEPSize ductSize = new MEPSize(sizeInMM, sizeInMM, sizeInMM, true, true);
                        controller.AddDuctSize(ductSize, size.Shape);

                    }
                }
            }

            // if pipetype exist with another name (duplicated)
            if (!ductType.Name.ToLower().Equals(pipeSettingsDefinition.PipeTypeName.ToLower()))
            {
                ductType = ductType.Duplicate(pipeSettingsDefinition.PipeTypeName) as MEPCurveType;

                // set name and collaps shared prameters
                Parameter param = baseLess.GetParameter(ductType, RevitBuiltInParameter.SYMBOL_NAME_PARAM);
                if (param != null)
                    param.Set(pipeSettingsDefinition.PipeTypeName);

                // set Manufacturer
                if (!string.IsNullOrEmpty(pipeSettingsDefinition.Manufacturer))
                {
                    Parameter paraManufacturer = baseLess.GetParameter(ductType, RevitBuiltInParameter.UNIFORMAT_DESCRIPTION);
                    if( paraManufacturer != null)
                        paraManufacturer.Set(pipeSettingsDefinition.Manufacturer);

                }

                Parameter databaseCode = ParameterHelper.GetOrCreateElemSharedParam(ductType, "dbcode", "Database reference code", "151_GalritraParameters", RevitParameterType.String, true, false, true);
                if (databaseCode != null)
                {
                    ParameterHelper.SetElementParameter(ductType, "dbcode", pipeSettingsDefinition.PipeSystemCode);
                }

                if ( pipeSettingsDefinition.IsFlex)
                {
                    ClearRoutingPreferenceRules(ductType);
                    SetRoutingRules(ductType, pipeSettingsDefinition);
                }
                else
                {
                    //preferred junction type
                    // needs to remove all rules before setting PreferredJunctionType
                    ClearRoutingPreferenceRules(ductType);
                    // Same sequence as for rigid pipes, except that rules are added in ascending
                    // group type order. CreateRoutingPreferenceRule is told this is a duct, which
                    // gives every rule the criterion for all sizes.
                    RoutingPreferenceManager routingPreferenceManager = ductType.RoutingPreferenceManager;

                    routingPreferenceManager.PreferredJunctionType = (PreferredJunctionType)pipeSettingsDefinition.PreferredJunctionType;
                    //add or update rules
                    foreach (RoutingRuleDefinition routingRuleDefinition in pipeSettingsDefinition.RoutingRules.OrderBy(item => (int)item.GroupType))
                    {
                        RoutingPreferenceRuleGroupType groupType = (RoutingPreferenceRuleGroupType)routingRuleDefinition.GroupType;
                        RoutingPreferenceRule routingPreferenceRule = CreateRoutingPreferenceRule(routingRuleDefinition, true);
                        if (routingPreferenceRule != null)
                        {
                            try
                            {
                                // A failed addition is logged and skipped, as for pipes.
                                routingPreferenceManager.AddRule(groupType, routingPreferenceRule);
                            }
                            catch (Autodesk.Revit.Exceptions.ArgumentException ex)
                            {
                                Logging.Logging.ForApp("RalneFen").LogException(ex);
                            }
                        }
                    }
                }

                // write parameters
                SetMepCurveTypeParameters(ductType, pipeSettingsDefinition);
            }

            return ductType;
        }

        /// <summary>
        /// Cable tray version. It finds a Ladder-shaped type with fittings, by name or as a
        /// fallback, and returns it unchanged when the name already matches. Otherwise it
        /// duplicates the type, names and tags it, assigns fittings through
        /// SetCableTrayRoutingRules and writes the parameter values. Cable trays get no material,
        /// segment or rule list.
        /// </summary>
        internal MEPCurveType GetOrCreateCableTrayType_internal(PipeSettingsDefinition pipeSettingsDefinition)
        {
            if (pipeSettingsDefinition == null)
                return null;

            if (!pipeSettingsDefinition.IsCableTray)
            {
                return null;
            }

            // does pipesystem exist ?
            MEPCurveType cableTrayType = null;
            cableTrayType = GetCableTrayType(pipeSettingsDefinition.PipeTypeName);

            if (cableTrayType == null) return cableTrayType;

            // if pipetype exist with another name (duplicated)
            if (!cableTrayType.Name.ToLower().Equals(pipeSettingsDefinition.PipeTypeName.ToLower()))
            {
                // The cast to CableTrayType lets SetCableTrayRoutingRules reach the cable tray
                // fitting slots and built-in parameters.
                cableTrayType = cableTrayType.Duplicate(pipeSettingsDefinition.PipeTypeName) as Autodesk.Revit.DB.Electrical.CableTrayType;

                // set name and collaps shared prameters
                Parameter param = baseLess.GetParameter(cableTrayType, RevitBuiltInParameter.SYMBOL_NAME_PARAM);
                if (param != null)
                    param.Set(pipeSettingsDefinition.PipeTypeName);

                // set Manufacturer
                if (!string.IsNullOrEmpty(pipeSettingsDefinition.Manufacturer))
                {
                    Parameter paraManufacturer = baseLess.GetParameter(cableTrayType, RevitBuiltInParameter.UNIFORMAT_DESCRIPTION);
                    if (paraManufacturer != null)
                        paraManufacturer.Set(pipeSettingsDefinition.Manufacturer);

                }

                Parameter databaseCode = ParameterHelper.GetOrCreateElemSharedParam(cableTrayType, "dbcode", "Database reference code", "151_GalritraParameters", RevitParameterType.String, true, false, true);
                if (databaseCode != null)
                {
                    ParameterHelper.SetElementParameter(cableTrayType, "dbcode", pipeSettingsDefinition.PipeSystemCode);
                }

                // setup routing preference starts here
                ClearRoutingPreferenceRules(cableTrayType);
                SetCableTrayRoutingRules(cableTrayType as Autodesk.Revit.DB.Electrical.CableTrayType, pipeSettingsDefinition);

                // write parameters
                SetMepCurveTypeParameters(cableTrayType, pipeSettingsDefinition);
            }

            return cableTrayType;
        }

        /// <summary>
        /// Writes each name-value pair from ParameterValues through RvtInterface.SetParamValue.
        /// Nothing happens when the dictionary is null, which is the case for an exported
        /// definition that had none of the three copied parameters.
        /// </summary>
        private void SetMepCurveTypeParameters(MEPCurveType mepCurveType, PipeSettingsDefinition pipeSettingsDefinition)
        {
            if (mepCurveType == null || pipeSettingsDefinition == null || pipeSettingsDefinition.ParameterValues == null)
                return;

            foreach (string paramName in pipeSettingsDefinition.ParameterValues.Keys)
            {
                RvtInterface.SetParamValue(mepCurveType, paramName, pipeSettingsDefinition.ParameterValues[paramName]);
            }
        }

        /// <summary>
        /// Fills the fixed fitting slots of a flexible pipe or duct type from the routing rules.
        /// Each rule's family is found by name, ignoring case, with the last match winning, and its
        /// symbol by an exact, case-sensitive type name. Rules that do not resolve are skipped.
        /// When several rules target the same slot, the last one wins.
        /// </summary>
        private void SetRoutingRules(MEPCurveType flexMepCurveType, PipeSettingsDefinition pipeSettingsDefinition)
        {
            if (flexMepCurveType == null || pipeSettingsDefinition == null || pipeSettingsDefinition.RoutingRules == null)
                return;
            
            foreach (RoutingRuleDefinition routingRuleDefinition in pipeSettingsDefinition.RoutingRules)
            {
                // familySymbol
                FamilySymbol familySymbol = null;
                Family elementType = GetElementTypeByName<Family>(routingRuleDefinition.FamilyName) as Family;
                if (elementType != null)
                {
                    IList<FamilySymbol> symbols = new List<FamilySymbol>();
                     if(RalneFen.General.Global.RevitVersion.CompareTo("2015") >= 0)
                        symbols = baseLess.GetFamilySymbols(elementType);
                    else
                        symbols = baseLess.GetFamilySymbols(elementType);

                    foreach (FamilySymbol symbol in symbols)
                    {
                        if (symbol.Name == routingRuleDefinition.TypeName)
                        {
                            familySymbol = symbol;
                            break;
                        }
                    }
                }
                if (familySymbol != null)
                {
                    switch (routingRuleDefinition.GroupType)
                    {
                        case TMRoutingPreferenceRuleGroupType.Elbow:
                            flexMepCurveType.Elbow = familySymbol;
                            break;
                        case TMRoutingPreferenceRuleGroupType.Junction:
                            // A junction rule fills Tap for adjustable or perpendicular taps and
                            // Tee for tees. Any other part type leaves both slots untouched.
                            PartType partType = RvtInterface.GetRvtPartType( familySymbol as FamilySymbol);
                            if( partType.Equals(PartType.TapAdjustable) || partType.Equals( PartType.TapPerpendicular))
                                flexMepCurveType.Tap = familySymbol;
                            else if( partType.Equals(PartType.Tee))
                                flexMepCurveType.Tee = familySymbol;
                            break;
                        case TMRoutingPreferenceRuleGroupType.Transition:
                            flexMepCurveType.Transition = familySymbol;
                            break;
                        case TMRoutingPreferenceRuleGroupType.Union:
                            flexMepCurveType.Union = familySymbol;
                            break;
                        case TMRoutingPreferenceRuleGroupType.Cross:
                            flexMepCurveType.Cross = familySymbol;
                            break;
                        case TMRoutingPreferenceRuleGroupType.MultiShapeTransition:
                            flexMepCurveType.MultiShapeTransition = familySymbol;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Cable tray counterpart of SetRoutingRules. Fittings that have their own slot are set as
        /// for flexible types. The vertical transition and the horizontal and vertical elbows have
        /// no slot, so they are written to built-in type parameters as element ids. Segment rules
        /// and group types not listed are ignored.
        /// </summary>
        private void SetCableTrayRoutingRules( Autodesk.Revit.DB.Electrical.CableTrayType cableTrayType, PipeSettingsDefinition pipeSettingsDefinition)
        {
            if (cableTrayType == null || pipeSettingsDefinition == null || pipeSettingsDefinition.RoutingRules == null)
                return;
            
            foreach (RoutingRuleDefinition routingRuleDefinition in pipeSettingsDefinition.RoutingRules)
            {
                // familySymbol
                FamilySymbol familySymbol = null;
                Family elementType = GetElementTypeByName<Family>(routingRuleDefinition.FamilyName) as Family;

                if (elementType != null)
                {
                    IList<FamilySymbol> symbols = new List<FamilySymbol>();
                    if(RalneFen.General.Global.RevitVersion.CompareTo("2015") >= 0)
                    symbols = baseLess.GetFamilySymbols(elementType);
                    else
                    symbols = baseLess.GetFamilySymbols(elementType);

                    foreach (FamilySymbol symbol in symbols )
                    {
                        if (symbol.Name == routingRuleDefinition.TypeName)
                        {
                            familySymbol = symbol;
                            break;
                        }
                    }
                }
                if (familySymbol != null)
                {
                    switch (routingRuleDefinition.GroupType)
                    {
                        case TMRoutingPreferenceRuleGroupType.Elbow:
                            cableTrayType.Elbow = familySymbol;
                            break;
                        case TMRoutingPreferenceRuleGroupType.Junction:
                            // The junction fitting goes to Tap when the preferred junction is
                            // Cross and to Tee otherwise. Export sets Cross for a tray without
                            // fittings, so the two directions agree.
                            if (pipeSettingsDefinition.PreferredJunctionType == TMJunctionType.Cross)
                                cableTrayType.Tap = familySymbol;
                            else
                                cableTrayType.Tee = familySymbol;
                            
                            break;
                        case TMRoutingPreferenceRuleGroupType.Transition:
                            cableTrayType.Transition = familySymbol;
                            break;
                        case TMRoutingPreferenceRuleGroupType.Union:
                            cableTrayType.Union = familySymbol;
                            break;
                        case TMRoutingPreferenceRuleGroupType.Cross:
                            cableTrayType.Cross = familySymbol;
                            break;
                        case TMRoutingPreferenceRuleGroupType.MultiShapeTransition:
                            cableTrayType.MultiShapeTransition = familySymbol;
                            break;
                        case TMRoutingPreferenceRuleGroupType.CableTrayVerticalTransition:
                            ParameterHelper.SetBuiltInParameter(cableTrayType, RevitBuiltInParameter.RBS_CABLETRAY_TYPE_TRANSITION_VERTICAL_DEFAULT, familySymbol.Id);
                            break;
                        case TMRoutingPreferenceRuleGroupType.CableTrayHorizontalElbow:
                            ParameterHelper.SetBuiltInParameter(cableTrayType, RevitBuiltInParameter.RBS_CABLETRAY_TYPE_ELBOW_COMBINED_DEFAULT, familySymbol.Id);
                            break;
                        case TMRoutingPreferenceRuleGroupType.CableTrayVerticalElbow:
                            ParameterHelper.SetBuiltInParameter(cableTrayType, RevitBuiltInParameter.RBS_CABLETRAY_TYPE_ELBOW_VERTICAL_DEFAULT, familySymbol.Id);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Converts each mm size definition (nominal, inner and outer diameter) to internal units
        /// and keeps the two usage flags. Returns an empty list for a null definition or a null
        /// size list.
        /// </summary>
        private List<MEPSize> GetMepSizes(PipeSegmentDefinition pipeSegmentDefinition)
        {
            List<MEPSize> mepSizes = new List<MEPSize>();
            if (pipeSegmentDefinition == null || pipeSegmentDefinition.MepSizeDefinitions == null)
                return mepSizes;

            foreach (MepSizeDefinition mepSizeDefinition in pipeSegmentDefinition.MepSizeDefinitions)
            {
                MEPSize mepSize = new MEPSize(Unit.ConvertToAPI(mepSizeDefinition.NominalDiameter, RevitDisplayUnitType.appDU_MillimetersU),
                                                Unit.ConvertToAPI(mepSizeDefinition.InnerDiameter, RevitDisplayUnitType.appDU_MillimetersU),
                                                Unit.ConvertToAPI(mepSizeDefinition.OuterDiameter, RevitDisplayUnitType.appDU_MillimetersU),
                                                mepSizeDefinition.UsedInSizeLists,
                                                mepSizeDefinition.UsedInSizing);
                mepSizes.Add(mepSize);
            }
            return mepSizes;
        }

        /// <summary>
        /// Returns null for an empty name. Otherwise it prefers a DuctType matching the name,
        /// ignoring case, and the shape. Next it takes any DuctType with that shape, and finally
        /// the first DuctType of any shape. A non-null result can therefore have a different name
        /// and shape, and GetOrCreateDuctType_internal duplicates such a substitute under the
        /// requested name.
        /// </summary>
        public MEPCurveType GetDuctType(string name, int shapeValue)
        {
            MEPCurveType ductType = null;

            if (string.IsNullOrEmpty(name))
                return ductType;

            FilteredElementCollector elements = new FilteredElementCollector(m_document);
            elements.OfClass(typeof(DuctType));

            if (!string.IsNullOrEmpty(name))
            {
                // get by name
                IEnumerable<Element> check = elements.Where(e => e.Name.ToLower().Equals(name.ToLower()));
                if (check != null)
                {
                    foreach (Element elementtype in check)
                    {
                        ductType = elementtype as DuctType;
                        if (ductType != null && ductType.Name.ToLower().Equals(name.ToLower()))
                        {
                            int shape = RvtInterface.GetShapeValueForMepSystemType(m_document, ductType);
                            if (shape.Equals(shapeValue))
                                return ductType;
                        }
                    }
                }
            }

            foreach (DuctType ductTypeItem in elements.ToElements().Cast<DuctType>())
            {
                if (RvtInterface.GetShapeValueForMepSystemType(m_document, ductTypeItem) == shapeValue)
                {
                    ductType = ductTypeItem;
                    return ductType;
                }
            }

            // fails - just use the first 
            ductType = elements.FirstElement() as DuctType;

            return ductType;
        }

        /// <summary>
        /// Returns null for an empty name. A candidate needs IsWithFitting and the requested shape,
        /// which is Ladder by default. A name match is tried first, then the first qualifying tray
        /// type of any name. When no type qualifies, the result is null.
        /// </summary>
        public MEPCurveType GetCableTrayType(string name, CableTrayShape cableTrayShape = CableTrayShape.Ladder)
        {
            MEPCurveType cableTrayType = null;
            if (string.IsNullOrEmpty(name))
                return cableTrayType;

            FilteredElementCollector elements = new FilteredElementCollector(m_document);
            elements.OfClass(typeof(Autodesk.Revit.DB.Electrical.CableTrayType));

            if (!string.IsNullOrEmpty(name))
            {
                // get by name
                IEnumerable<Element> elementCol = elements.Where(e => e.Name.ToLower().Equals(name.ToLower()));
                if (elementCol != null)
                {
                    foreach (Element element in elementCol)
                    {
                        Autodesk.Revit.DB.Electrical.CableTrayType cableTrayTypeItem = element as Autodesk.Revit.DB.Electrical.CableTrayType;
                        if (cableTrayTypeItem != null && cableTrayTypeItem.Name.ToLower().Equals(name.ToLower()) && cableTrayTypeItem.IsWithFitting && cableTrayTypeItem.ShapeType == cableTrayShape )
                        {
                            return cableTrayTypeItem;
                            
                        }
                    }
                }
            }

            foreach (Element element in elements.ToElements())
            {
                Autodesk.Revit.DB.Electrical.CableTrayType cableTrayTypeItem = element as Autodesk.Revit.DB.Electrical.CableTrayType;
                if (cableTrayTypeItem.IsWithFitting && cableTrayTypeItem.ShapeType == cableTrayShape)
                {
                    cableTrayType = cableTrayTypeItem;
                    break;
                }
            }

            return cableTrayType;
        }

        /// <summary>
        /// Returns the schedule type whose name equals name, ignoring case. When none exists, the
        /// first schedule type in the document is duplicated under that name, so asking for a new
        /// name creates one. Returns null for an empty name.
        /// </summary>
        private PipeScheduleType GetPipeScheduleType( string name)
        {
            if (string.IsNullOrEmpty( name))
                return null;

            FilteredElementCollector elements = new FilteredElementCollector(m_document);
            elements.OfClass(typeof(PipeScheduleType));

            IEnumerable<PipeScheduleType> check = elements.Where(e => e.Name.ToLower().Equals( name.ToLower())).Cast<Autodesk.Revit.DB.Plumbing.PipeScheduleType>();
            if( check != null && check.Count() > 0)
            {
                foreach( PipeScheduleType ptype in check)
                {
                    if (ptype.Name.ToLower().Equals(name.ToLower()))
                        return ptype;
                }
            }
            else
            {
                return (elements.FirstElement() as PipeScheduleType).Duplicate(name) as PipeScheduleType;
            }

            // none found - return null
            return null;
        }
        
        /// <summary>
        /// Returns the first material whose name equals name, ignoring case. Returns null when name
        /// is empty or no material matches, and GetOrCreatePipeType_internal then creates the
        /// material itself.
        /// </summary>
        private Material GetMaterialByName( string name)
        {
            Material material = null;

            if (string.IsNullOrEmpty(name))
                return material;

            FilteredElementCollector elements = new FilteredElementCollector(m_document);
            elements.OfClass(typeof(Material));

            IEnumerable<Material> check = elements.Where(e => e.Name.ToLower().Equals( name.ToLower()) ).Cast<Material>();
            if (check != null)
            {
                // get by name
                foreach( Material materialType in check)
                {
                    if (materialType.Name.ToLower().Equals(name.ToLower()))
                    {
                        material = materialType;
                        break;
                    }
                }
            }
            else
            {
                // create by duplicate
                material = (elements.FirstElement() as Material).Duplicate(name);
            }

            return material;
        }

        /// <summary>
        /// Looks up an existing pipe segment named "material - schedule type". Returns null when
        /// either input is null or no segment has that name.
        /// </summary>
        private Autodesk.Revit.DB.Plumbing.PipeSegment GetSegment(Material material, PipeScheduleType pipeScheduleType)
        {
            if (material == null || pipeScheduleType == null)
                return null;
            
            return GetElementTypeByName<Autodesk.Revit.DB.Plumbing.PipeSegment>(string.Format("{0} - {1}", material.Name, pipeScheduleType.Name)) as Autodesk.Revit.DB.Plumbing.PipeSegment;
        }

        /// <summary>
        /// Empties whatever holds a type's fittings. Flexible types and cable trays have fixed
        /// slots, which are set to null. Cable trays also clear the three built-in default fitting
        /// parameters that SetCableTrayRoutingRules writes. Rigid pipes and ducts lose every rule
        /// in every group type the enum lists, segments included.
        /// </summary>
        private void ClearRoutingPreferenceRules(MEPCurveType mepCurveType)
        {
            if (mepCurveType is FlexDuctType || mepCurveType is FlexPipeType)
            {
                // flex has fixed number of rules - no need to remove them.
                mepCurveType.Elbow = null;
                mepCurveType.Transition = null;
                mepCurveType.Union = null;
                mepCurveType.Tap = null;
                mepCurveType.Tee = null;
                mepCurveType.Cross = null;
                mepCurveType.MultiShapeTransition = null;
            }
            else if (mepCurveType is Autodesk.Revit.DB.Electrical.CableTrayType)
            {
                mepCurveType.Elbow = null;
                mepCurveType.Transition = null;
                mepCurveType.Union = null;
                mepCurveType.Tap = null;
                mepCurveType.Tee = null;
                mepCurveType.Cross = null;
                mepCurveType.MultiShapeTransition = null;

                ParameterHelper.SetBuiltInParameter(mepCurveType, RevitBuiltInParameter.RBS_CABLETRAY_TYPE_ELBOW_COMBINED_DEFAULT, null);
                ParameterHelper.SetBuiltInParameter(mepCurveType, RevitBuiltInParameter.RBS_CABLETRAY_TYPE_ELBOW_VERTICAL_DEFAULT, null);
                ParameterHelper.SetBuiltInParameter(mepCurveType, RevitBuiltInParameter.RBS_CABLETRAY_TYPE_TRANSITION_VERTICAL_DEFAULT, null);
            }
            else
            {
                // remove all rules by group type
                foreach (RoutingPreferenceRuleGroupType ruleGroupType in Enum.GetValues(typeof(RoutingPreferenceRuleGroupType)))
                {
                    int numberOfRules = mepCurveType.RoutingPreferenceManager.GetNumberOfRules(ruleGroupType);
                    // Removing index 0 as many times as the group held rules empties it without
                    // tracking shifting indices. Example: three elbow rules are removed at index 0
                    // three times.
                    for (int i = 0; i != numberOfRules; i++)
                    {
                        mepCurveType.RoutingPreferenceManager.RemoveRule(ruleGroupType, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the rules of one group that reference a part, and keeps rules whose part id is
        /// invalid. It walks backwards so that each removal does not shift the indices still to
        /// visit.
        /// </summary>
        private void ClearRoutingPreferenceRules(RoutingPreferenceManager routingPreferenceManager, RoutingPreferenceRuleGroupType groupType)
        {
            if (routingPreferenceManager == null)
                return;

            for( int i = routingPreferenceManager.GetNumberOfRules(groupType)-1; i >=0; i--)
            {
                if (routingPreferenceManager.GetRule(groupType, i).MEPPartId == ElementId.InvalidElementId)
                    continue;

                routingPreferenceManager.RemoveRule(groupType, i);
            }
        }

        /// <summary>
        /// Trims a group to its first rule, re-reading the count after each removal of the last
        /// rule. Example: with three rules it removes index 2, then index 1, and stops once the
        /// count is 1.
        /// </summary>
        private void ReplaceRoutingRules(RoutingPreferenceManager routingPreferenceManager, RoutingPreferenceRuleGroupType groupType, RoutingPreferenceRule routingRule )
        {
            if (routingPreferenceManager == null)
                return;

            // remove all but first - dont set the first rule
            for( int n = routingPreferenceManager.GetNumberOfRules(groupType); n >1; n = routingPreferenceManager.GetNumberOfRules(groupType))
            {
                routingPreferenceManager.RemoveRule(groupType, n - 1);
            }

            routingPreferenceManager.GetRule(groupType, 0);
        }

        /// <summary>
        /// Turns a definition into a RoutingPreferenceRule. The part comes from IdInt or, when that
        /// is invalid, from names. For segments it uses the segment named "FamilyName - TypeName",
        /// and export puts the material and schedule names into those fields. For fittings it uses
        /// the family by name and its symbol by exact type name. Returns null when no part is
        /// found.
        /// </summary>
        private RoutingPreferenceRule CreateRoutingPreferenceRule(RoutingRuleDefinition routingRuleDefinition, bool isDuct = false)
        {
            RoutingPreferenceRule routingPreferenceRule = null;
            if (routingRuleDefinition == null)
                return routingPreferenceRule;

            ElementId mepPartId = new ElementId(routingRuleDefinition.IdInt);

            // look for the element id by name if the element id is not set
            if( mepPartId.Equals( ElementId.InvalidElementId))
            {
                if( routingRuleDefinition.GroupType == TMRoutingPreferenceRuleGroupType.Segment )
                {
                    Autodesk.Revit.DB.Plumbing.PipeSegment pipeSegment = GetElementTypeByName<Autodesk.Revit.DB.Plumbing.PipeSegment>(string.Format("{0} - {1}", routingRuleDefinition.FamilyName, routingRuleDefinition.TypeName)) as Autodesk.Revit.DB.Plumbing.PipeSegment;
                    if( pipeSegment != null)
                        mepPartId = pipeSegment.Id;
                }
                else
                {
                    Family elementType = GetElementTypeByName<Family>(routingRuleDefinition.FamilyName) as Family;
                    if (elementType != null)
                    {
                        IList<FamilySymbol> symbols = new List<FamilySymbol>();
                        if(RalneFen.General.Global.RevitVersion.CompareTo("2015") >= 0)
                        symbols = baseLess.GetFamilySymbols(elementType);
                        else
                        symbols = baseLess.GetFamilySymbols(elementType);

                        foreach (FamilySymbol symbol in symbols )
                        {
                            if (symbol.Name == routingRuleDefinition.TypeName)
                            {
                                mepPartId = symbol.Id;
                                break;
                            }
                        }
                    }
                }
            }

            // main issue
            if (mepPartId.Equals( ElementId.InvalidElementId))
                return routingPreferenceRule;


            // create size criteria
            routingPreferenceRule = new RoutingPreferenceRule(mepPartId, routingRuleDefinition.Description);

            PrimarySizeCriterion primarySizeCriterion;

            // Ducts, and definitions spanning double.MinValue to double.MaxValue, accept all
            // sizes. A range of 0 to 0 accepts none. Anything else is a mm range converted to
            // internal units. Example: 15 to 50 mm becomes a converted range. The fitting export
            // default of 0 to double.MaxValue is not treated as all and also goes through the
            // conversion.
            if (isDuct ||
                (routingRuleDefinition.PrimarySizeCriterion.MinimumSize == double.MinValue && routingRuleDefinition.PrimarySizeCriterion.MaximumSize == double.MaxValue))
            {
                primarySizeCriterion = PrimarySizeCriterion.All();
            }
            else if ((routingRuleDefinition.PrimarySizeCriterion.MinimumSize == 0 && routingRuleDefinition.PrimarySizeCriterion.MaximumSize == 0))
            {
                primarySizeCriterion = PrimarySizeCriterion.None();
            }
            else
            {
                primarySizeCriterion = new PrimarySizeCriterion(
                    Unit.ConvertToAPI(routingRuleDefinition.PrimarySizeCriterion.MinimumSize, RevitDisplayUnitType.appDU_MillimetersU),
                    Unit.ConvertToAPI(routingRuleDefinition.PrimarySizeCriterion.MaximumSize, RevitDisplayUnitType.appDU_MillimetersU));
            }
            // Each created rule carries this single criterion.
            routingPreferenceRule.AddCriterion(primarySizeCriterion);

            return routingPreferenceRule;
        }

        /// <summary>
        /// gets element with name by type
        /// </summary>
        /// <typeparam name="T"> type the family eg ductype, pipetype, family, materials..</typeparam>
        /// <param name="name"></param>
        /// <returns></returns>
        private Element GetElementTypeByName<T>(string name)
        {
            // The loop has no break, so when several elements match the name, the last one the
            // collector yields is returned. T is passed to OfClass, so it must be a class the
            // collector can filter on.
            Element type = null;

            if (string.IsNullOrEmpty(name))
                return type;

            // Names are compared with current-culture lower-casing.
            System.Collections.Generic.IEnumerable<Element> check = new FilteredElementCollector(m_document).OfClass(typeof(T)).Where(e => e.Name.ToLower().Equals(name.ToLower()));
            if( check != null)
            {
                // get by name
                foreach( Element element in check)
                {
                    if (element is T && element.Name.ToLower().Equals(name.ToLower()))
                        type = element;
                }
            }

            return type;
        }

        #endregion
 
        #region materialize pipesystem

        /// <summary>
        /// Builds a definition from an existing type, as the reverse of the GetOrCreate methods.
        /// The kind flags come from the runtime type. Fittings become RoutingRules, each with a
        /// matching FamilyContainer. Rigid types also export segment rules, a PipeSegmentDefinition
        /// and a MaterialDefinition. When doSaveFamilies is set, each fitting's family is also
        /// saved as an .rfa file in the temp folder.
        /// </summary>
        public RalneFen.Definitions.PipeSettingsDefinition GetPipeSettingsDefinition(MEPCurveType mepCurveType, bool doSaveFamilies)
        {
            if (mepCurveType == null)
                return null;

            PipeSettingsDefinition pipeSettingsDefinition = new PipeSettingsDefinition();
            pipeSettingsDefinition.IsDuct = mepCurveType is DuctType || mepCurveType is FlexDuctType;
            pipeSettingsDefinition.IsFlex = mepCurveType is FlexPipeType || mepCurveType is FlexDuctType;
            pipeSettingsDefinition.IsCableTray = mepCurveType is Autodesk.Revit.DB.Electrical.CableTrayType;

            pipeSettingsDefinition.PipeTypeName = mepCurveType.Name;

            // Manufacturer is read from the same Uniformat description parameter that import
            // writes.
            pipeSettingsDefinition.Manufacturer = ParameterHelper.GetParameterValue(mepCurveType, RevitBuiltInParameter.UNIFORMAT_DESCRIPTION, pipeSettingsDefinition.Manufacturer) as string;

            pipeSettingsDefinition.FamilyContainers = new List<FamilyContainer>();

            Dictionary<string, string> parameterValues = new Dictionary<string, string>();
            // Only URL, Model and Type Comments are copied, and only when non-empty.
            // ParameterValues stays unset when none of them has a value.
            string url = ParameterHelper.GetParameterValue(mepCurveType, "URL", null) as string;
            if (!string.IsNullOrEmpty(url))
                parameterValues.Add("URL", url);
            string model = ParameterHelper.GetParameterValue(mepCurveType, "Model", null) as string;
            if (!string.IsNullOrEmpty(model))
                parameterValues.Add("Model", model);
            string comments = ParameterHelper.GetParameterValue(mepCurveType, "Type Comments", null) as string;
            if (!string.IsNullOrEmpty(comments))
                parameterValues.Add("Type Comments", comments);
            if (parameterValues.Count > 0)
                pipeSettingsDefinition.ParameterValues = parameterValues;

            pipeSettingsDefinition.RoutingRules = new List<RoutingRuleDefinition>();

            // Flexible types and cable trays have fixed slots, and their rules are read from those
            // slots. Tee and Tap are both exported as Junctions, so a type with both filled yields
            // two junction rules.
            if (pipeSettingsDefinition.IsFlex || pipeSettingsDefinition.IsCableTray)
            {
                // should be set when flexduct adn cabletray is created fromscratch.
                pipeSettingsDefinition.PreferredJunctionType = TMJunctionType.Tee;

                // A cable tray without fittings is exported with Cross, which makes import put the
                // junction fitting in Tap.
                if( mepCurveType is Autodesk.Revit.DB.Electrical.CableTrayType)
                {
                    if( !(mepCurveType as Autodesk.Revit.DB.Electrical.CableTrayType).IsWithFitting)
                        pipeSettingsDefinition.PreferredJunctionType = TMJunctionType.Cross;
                }

                // flextype can only travel one shape - not possible to mix
                FamilyContainer familyContainer = null;

                // elbow
                RoutingRuleDefinition routingRuleDefinition = GetFlexRoutingRuleDefinition(mepCurveType.Elbow, RoutingPreferenceRuleGroupType.Elbows, doSaveFamilies, out familyContainer);
                if (routingRuleDefinition != null)
                {
                    pipeSettingsDefinition.RoutingRules.Add(routingRuleDefinition);
                    pipeSettingsDefinition.FamilyContainers.Add(familyContainer);
                }

                // union
                routingRuleDefinition = GetFlexRoutingRuleDefinition(mepCurveType.Union, RoutingPreferenceRuleGroupType.Unions, doSaveFamilies, out familyContainer);
                if (routingRuleDefinition != null)
                {
                    pipeSettingsDefinition.RoutingRules.Add(routingRuleDefinition);
                    pipeSettingsDefinition.FamilyContainers.Add(familyContainer);
                }
                // transition
                routingRuleDefinition = GetFlexRoutingRuleDefinition(mepCurveType.Transition, RoutingPreferenceRuleGroupType.Transitions, doSaveFamilies, out familyContainer);
                if (routingRuleDefinition != null)
                {
                    pipeSettingsDefinition.RoutingRules.Add(routingRuleDefinition);
                    pipeSettingsDefinition.FamilyContainers.Add(familyContainer);
                }
                // cross
                routingRuleDefinition = GetFlexRoutingRuleDefinition(mepCurveType.Cross, RoutingPreferenceRuleGroupType.Crosses, doSaveFamilies, out familyContainer);
                if (routingRuleDefinition != null)
                {
                    pipeSettingsDefinition.RoutingRules.Add(routingRuleDefinition);
                    pipeSettingsDefinition.FamilyContainers.Add(familyContainer);
                }
                // tee
                routingRuleDefinition = GetFlexRoutingRuleDefinition(mepCurveType.Tee, RoutingPreferenceRuleGroupType.Junctions, doSaveFamilies, out familyContainer);
                if (routingRuleDefinition != null)
                {
                    pipeSettingsDefinition.RoutingRules.Add(routingRuleDefinition);
                    pipeSettingsDefinition.FamilyContainers.Add(familyContainer);
                }
                // tap
                routingRuleDefinition = GetFlexRoutingRuleDefinition(mepCurveType.Tap, RoutingPreferenceRuleGroupType.Junctions, doSaveFamilies, out familyContainer);
                if (routingRuleDefinition != null)
                {
                    pipeSettingsDefinition.RoutingRules.Add(routingRuleDefinition);
                    pipeSettingsDefinition.FamilyContainers.Add(familyContainer);
                }

                if( mepCurveType is Autodesk.Revit.DB.Electrical.CableTrayType)
                {
                    // Cable tray vertical transitions and the vertical and horizontal elbows are
                    // stored as element-id parameters. Each valid id is exported under its own
                    // cable tray group type.
                    ElementId typeId = ElementId.InvalidElementId;
                    typeId = ParameterHelper.GetParameterValue(mepCurveType, RevitBuiltInParameter.RBS_CABLETRAY_TYPE_TRANSITION_VERTICAL_DEFAULT, ElementId.InvalidElementId) as ElementId;
                    if(typeId != ElementId.InvalidElementId )
                    {
                        routingRuleDefinition = GetCableTrayRoutingRuleDefinition(typeId, TMRoutingPreferenceRuleGroupType.CableTrayVerticalTransition, doSaveFamilies, out familyContainer);
                        if (routingRuleDefinition != null)
                        {
                            pipeSettingsDefinition.RoutingRules.Add(routingRuleDefinition);
                            pipeSettingsDefinition.FamilyContainers.Add(familyContainer);
                        }
                    }
                    typeId = ParameterHelper.GetParameterValue(mepCurveType, RevitBuiltInParameter.RBS_CABLETRAY_TYPE_ELBOW_VERTICAL_DEFAULT, ElementId.InvalidElementId) as ElementId;
                    if (typeId != ElementId.InvalidElementId)
                    {
                        routingRuleDefinition = GetCableTrayRoutingRuleDefinition(typeId, TMRoutingPreferenceRuleGroupType.CableTrayVerticalElbow, doSaveFamilies, out familyContainer);
                        if (routingRuleDefinition != null)
                        {
                            pipeSettingsDefinition.RoutingRules.Add(routingRuleDefinition);
                            pipeSettingsDefinition.FamilyContainers.Add(familyContainer);
                        }
                    }
                    typeId = ParameterHelper.GetParameterValue(mepCurveType, RevitBuiltInParameter.RBS_CABLETRAY_TYPE_ELBOW_COMBINED_DEFAULT, ElementId.InvalidElementId) as ElementId;
                    if (typeId != ElementId.InvalidElementId)
                    {
                        routingRuleDefinition = GetCableTrayRoutingRuleDefinition(typeId, TMRoutingPreferenceRuleGroupType.CableTrayHorizontalElbow, doSaveFamilies, out familyContainer);
                        if (routingRuleDefinition != null)
                        {
                            pipeSettingsDefinition.RoutingRules.Add(routingRuleDefinition);
                            pipeSettingsDefinition.FamilyContainers.Add(familyContainer);
                        }
                    }
                }

            }
            else
            {
                // A rigid type without a routing preference manager returns a definition holding
                // only its name, flags, manufacturer, parameter values and an empty rule list.
                RoutingPreferenceManager routingPreferenceManager = mepCurveType.RoutingPreferenceManager;
                if (routingPreferenceManager == null)
                    return pipeSettingsDefinition;

                // said to be set - can always be obtained from the routing preference manager
                pipeSettingsDefinition.PreferredJunctionType = (TMJunctionType)routingPreferenceManager.PreferredJunctionType;

                // dont assume that there is only one per group type - there can be several Rules in each group
                // we are only considering one segment rule that is handled below

                // segment definition
                IList<RoutingPreferenceRule> segmentRules = GetRoutingRules(routingPreferenceManager, RoutingPreferenceRuleGroupType.Segments);
                // Each segment rule becomes a Segment routing rule. The first successful one also
                // becomes the PipeSegmentDefinition, and its material becomes the
                // MaterialDefinition. Later segments only add rules.
                if (segmentRules.Count > 0)
                {
                    // first rule will be as default
                    bool isFirst = true;
                    foreach (RoutingPreferenceRule routingRule in segmentRules)
                    {
                        PipeSegmentDefinition pipeSegmentDefinition = new PipeSegmentDefinition();
                        Material material = null;
                        // rule
                        RoutingRuleDefinition routingRuleDefinition = GetSegmentRoutingRuleDefinition(routingRule, out pipeSegmentDefinition, out material);
                        if (routingRuleDefinition != null)
                        {
                            
                            if ( isFirst || pipeSettingsDefinition.PipeSegmentDefinition == null)
                                pipeSettingsDefinition.PipeSegmentDefinition = pipeSegmentDefinition;

                            if (pipeSettingsDefinition.MaterialDefinition == null)
                                pipeSettingsDefinition.MaterialDefinition = material.CreateDefinitionForMaterial();

                            pipeSettingsDefinition.RoutingRules.Add(routingRuleDefinition);
                            isFirst = false;
                        }
                    }

                }

                // all rules need to be created
                List<RoutingPreferenceRuleGroupType> groupTypes = new List<RoutingPreferenceRuleGroupType>();
                // These eight fitting groups are exported in this order, after the segments.
                // Within a group, rules keep their index order.
                groupTypes.Add(RoutingPreferenceRuleGroupType.Elbows);
                groupTypes.Add(RoutingPreferenceRuleGroupType.Junctions);
                groupTypes.Add(RoutingPreferenceRuleGroupType.Transitions);
                groupTypes.Add(RoutingPreferenceRuleGroupType.Unions);
                groupTypes.Add(RoutingPreferenceRuleGroupType.Crosses);
                groupTypes.Add(RoutingPreferenceRuleGroupType.TransitionsOvalToRound);
                groupTypes.Add(RoutingPreferenceRuleGroupType.TransitionsRectangularToOval);
                groupTypes.Add(RoutingPreferenceRuleGroupType.TransitionsRectangularToRound);
                foreach (RoutingPreferenceRuleGroupType groupType in groupTypes)
                {
                    // rule group type  
                    IList<RoutingPreferenceRule> routingRules = GetRoutingRules(routingPreferenceManager, groupType);
                    if (routingRules.Count > 0)
                    {
                        foreach (RoutingPreferenceRule routingRule in routingRules)
                        {
                            FamilyContainer familyContainer = null;
                            // rule
                            RoutingRuleDefinition routingRuleDefinition = GetRoutingRuleDefinition(routingRule, groupType, doSaveFamilies, out familyContainer);
                            // Rules whose part is not a family symbol come back null and are
                            // dropped. RoutingRules and FamilyContainers grow together for fitting
                            // rules only. Segment rules have no container, so positions in the two
                            // lists do not line up.
                            if (routingRuleDefinition != null)
                            {
                                pipeSettingsDefinition.RoutingRules.Add(routingRuleDefinition);
                                pipeSettingsDefinition.FamilyContainers.Add(familyContainer);
                            }
                        }
                    }
                }
            }

            // duct size defs
            if (pipeSettingsDefinition.IsDuct)
            {
                // Flexible ducts are exported with shape 0, and rigid ducts with the shape
                // reported for the type. Every document size of that shape that is used in size
                // lists becomes a DuctSizeDefinition in mm, rounded to three decimals, whether or
                // not this type uses it.
                if (pipeSettingsDefinition.IsFlex)
                    pipeSettingsDefinition.Shape = 0;
                else
                    pipeSettingsDefinition.Shape = RvtInterface.GetShapeValueForMepSystemType(m_document, mepCurveType);
                
                Dictionary<string, MEPSize> sizes = GetAvailableDuctSizes(pipeSettingsDefinition.Shape);
                if (sizes  != null && sizes.Count > 0)
                {
                    List<DuctSizeDefinition> ductSizeDefinitions = new List<DuctSizeDefinition>();
                    foreach (MEPSize size in sizes.Values)
                    {
                        DuctSizeDefinition ductSizeDefinition = new DuctSizeDefinition(Math.Round(Unit.ConvertFromAPI(RevitDisplayUnitType.appDU_MillimetersU, size.NominalDiameter), 3), pipeSettingsDefinition.Shape);
                        ductSizeDefinitions.Add(ductSizeDefinition);
                    }
                    pipeSettingsDefinition.DuctSizeDefinitions = ductSizeDefinitions;
                }

            }

            return pipeSettingsDefinition;
        }

        /// <summary>
        /// Exports one fitting rule. Rules whose part is not a family symbol return null. ElementId
        /// and read-only parameters are not exported. The first criterion is converted to mm,
        /// as the import treats the range as mm.
        /// </summary>
        private RoutingRuleDefinition GetRoutingRuleDefinition(RoutingPreferenceRule routingRule, RoutingPreferenceRuleGroupType ruleGroupType, bool doSaveFamily, out FamilyContainer familyContainer )
        {
            RoutingRuleDefinition routingRuleDefinition = null;
            familyContainer = null;

            if (routingRule == null)
                return routingRuleDefinition;

            Element element = null;

            if (!routingRule.MEPPartId.Equals(ElementId.InvalidElementId))
            {
                element = DocumentClasses.GetElement(m_document, routingRule.MEPPartId);
                if (element != null && element is FamilySymbol)
                {
                    FamilySymbol symbol = element as FamilySymbol;

                    // got family symbol.
                    familyContainer = new FamilyContainer();
                    familyContainer.FamilyName = symbol.Family.Name;
                    familyContainer.TypeName = symbol.Name;
                    familyContainer.IsFitting = true;
                    // Saving opens the family as a separate document and writes it to the temp
                    // folder as the family name plus .rfa. It then closes that document without
                    // saving changes. Families that are not editable or have no name are not
                    // saved.
                    if (doSaveFamily)
                    {
                        Family family = symbol.Family;
                        if (family.IsEditable && !string.IsNullOrEmpty(family.Name))
                        {
                            using (Document doc = m_document.EditFamily(family))
                            {
                                string file = Path.Combine(Global.tempPath, family.Name + ".rfa");
                                RevitHelper.FamilySaveAs(doc, file);
                                doc.Close(false);
                            }
                        }
                    }

                    familyContainer.ParameterValues = new Dictionary<string, string>();
                    // Each writable parameter that has a value becomes a name-value string via
                    // RvtInterface.GetDUTParameterValue. Two parameters with the same name make
                    // Dictionary.Add throw.
                    foreach (Parameter param in baseLess.GetParameters(symbol))
                    {
                        if( !param.IsReadOnly && param.HasValue && param.StorageType != StorageType.ElementId)
                            familyContainer.ParameterValues.Add(param.Definition.Name, RvtInterface.GetDUTParameterValue(param).ToString());
                    }

                    // update path to the family container repo of families
                    familyContainer.Path = string.Format("{0}{1}.rfa", m_familyContainerBaseURL, familyContainer.FamilyName);


                    // primary size criterion
                    double minimumSize = 0;
                    // A rule without criteria exports the range 0 to double.MaxValue.
                    double maximumSize = double.MaxValue;
                    if (routingRule.NumberOfCriteria > 0)
                    {
                        PrimarySizeCriterion primarySizeCriterion = routingRule.GetCriterion(0) as PrimarySizeCriterion;
                        minimumSize = Unit.ConvertFromAPI(RevitDisplayUnitType.appDU_MillimetersU, primarySizeCriterion.MinimumSize);
                        // An open upper bound (all sizes) stays double.MaxValue rather than overflowing.
                        if (primarySizeCriterion.MaximumSize != double.MaxValue)
                            maximumSize = Unit.ConvertFromAPI(RevitDisplayUnitType.appDU_MillimetersU, primarySizeCriterion.MaximumSize);
                    }
                    routingRuleDefinition = new RoutingRuleDefinition((TMRoutingPreferenceRuleGroupType)ruleGroupType, familyContainer.FamilyName, familyContainer.TypeName, minimumSize, maximumSize);
                    routingRuleDefinition.Description = routingRule.Description;
                }
            }

            return routingRuleDefinition;
        }

        /// <summary>
        /// Exports one fixed fitting slot of a flexible type or cable tray. Returns null when the
        /// slot is empty or RvtInterface.isValid rejects the symbol. The range is 0 to
        /// double.MaxValue and the description is the group type name. The family container and
        /// optional family save work as in GetRoutingRuleDefinition.
        /// </summary>
        private RoutingRuleDefinition GetFlexRoutingRuleDefinition(FamilySymbol familySymbol, RoutingPreferenceRuleGroupType ruleGroupType, bool doSaveFamily, out FamilyContainer familyContainer)
        {
            RoutingRuleDefinition routingRuleDefinition = null;
            familyContainer = null;

            if ( familySymbol == null)
                return routingRuleDefinition;

            if (RvtInterface.isValid(familySymbol))
            {
                // got family symbol.
                familyContainer = new FamilyContainer();
                familyContainer.FamilyName = familySymbol.Family.Name;
                familyContainer.TypeName = familySymbol.Name;
                familyContainer.IsFitting = true;
                if (doSaveFamily)
                {
                    Family family = familySymbol.Family;
                    if (family.IsEditable && !string.IsNullOrEmpty(family.Name))
                    {
                        using (Document doc = m_document.EditFamily(family))
                        {
                            string file = Path.Combine(Global.tempPath, family.Name + ".rfa");
                            RevitHelper.FamilySaveAs(doc, file);
                            doc.Close(false);
                        }
                    }
                }

                familyContainer.ParameterValues = new Dictionary<string, string>();
                foreach (Parameter param in baseLess.GetParameters(familySymbol))
                {
                    if (!param.IsReadOnly && param.HasValue && param.StorageType != StorageType.ElementId)
                        familyContainer.ParameterValues.Add(param.Definition.Name, RvtInterface.GetDUTParameterValue(param).ToString());
                }

                // update path to the family container repo of families
                familyContainer.Path = string.Format("{0}{1}.rfa", m_familyContainerBaseURL, familyContainer.FamilyName);


                // primary size criterion
                double minimumSize = 0;
                double maximumSize = double.MaxValue;
                routingRuleDefinition = new RoutingRuleDefinition((TMRoutingPreferenceRuleGroupType)ruleGroupType, familyContainer.FamilyName, familyContainer.TypeName, minimumSize, maximumSize);
                routingRuleDefinition.Description = ruleGroupType.ToString();
            }
            
            return routingRuleDefinition;
        }

        /// <summary>
        /// Same export as GetFlexRoutingRuleDefinition, but it starts from an element id read from
        /// a cable tray parameter and takes the cable tray group type directly. Returns null for an
        /// invalid id, an id that is not a family symbol, or a symbol that isValid rejects.
        /// </summary>
        private RoutingRuleDefinition GetCableTrayRoutingRuleDefinition(ElementId familySymbolId, TMRoutingPreferenceRuleGroupType ruleGroupType, bool doSaveFamily, out FamilyContainer familyContainer)
        {
            RoutingRuleDefinition routingRuleDefinition = null;
            familyContainer = null;

            if (familySymbolId == ElementId.InvalidElementId)
                return routingRuleDefinition;

            FamilySymbol familySymbol = DocumentClasses.GetElement(m_document, familySymbolId) as FamilySymbol;
            if (familySymbol == null)
                return routingRuleDefinition;

            if (RvtInterface.isValid(familySymbol))
            {
                // got family symbol.
                familyContainer = new FamilyContainer();
                familyContainer.FamilyName = familySymbol.Family.Name;
                familyContainer.TypeName = familySymbol.Name;
                familyContainer.IsFitting = true;
                if (doSaveFamily)
                {
                    Family family = familySymbol.Family;
                    if (family.IsEditable && !string.IsNullOrEmpty(family.Name))
                    {
                        using (Document doc = m_document.EditFamily(family))
                        {
                            string file = Path.Combine(Global.tempPath, family.Name + ".rfa");
                            RevitHelper.FamilySaveAs(doc, file);
                            doc.Close(false);
                        }
                    }
                }

                familyContainer.ParameterValues = new Dictionary<string, string>();
                foreach (Parameter param in baseLess.GetParameters(familySymbol))
                {
                    if (!param.IsReadOnly && param.HasValue && param.StorageType != StorageType.ElementId)
                        familyContainer.ParameterValues.Add(param.Definition.Name, RvtInterface.GetDUTParameterValue(param).ToString());
                }

                // update path to the family container repo of families
                familyContainer.Path = string.Format("{0}{1}.rfa", m_familyContainerBaseURL, familyContainer.FamilyName);


                // primary size criterion
                double minimumSize = 0;
                double maximumSize = double.MaxValue;
                routingRuleDefinition = new RoutingRuleDefinition(ruleGroupType, familyContainer.FamilyName, familyContainer.TypeName, minimumSize, maximumSize);
                routingRuleDefinition.Description = ruleGroupType.ToString();
            }

            return routingRuleDefinition;
        }

        /// <summary>
        /// Exports a segment rule. Roughness and sizes are converted with F2m and rounded to three
        /// decimals, and the smallest and largest nominal diameters become the rule's range.
        /// Example: sizes 15, 22 and 28 give a range of 15 to 28. The rule's family and type fields
        /// hold the material and schedule type names, which import joins as "material - schedule"
        /// to find the segment again. Returns null when the part is not a pipe segment.
        /// </summary>
        private RoutingRuleDefinition GetSegmentRoutingRuleDefinition(RoutingPreferenceRule routingRule, out PipeSegmentDefinition pipeSegmentDefinition, out Material revitMaterial)
        {
            RoutingRuleDefinition routingRuleDefinition = null;
            pipeSegmentDefinition = null;
            revitMaterial = null;
            if (routingRule == null)
                return routingRuleDefinition;

            Element element = null;

            if (!routingRule.MEPPartId.Equals(ElementId.InvalidElementId))
            {
                element = DocumentClasses.GetElement(m_document, routingRule.MEPPartId);

                if (element != null && element is Autodesk.Revit.DB.Plumbing.PipeSegment)
                {
                    Autodesk.Revit.DB.Plumbing.PipeSegment pipeSegment = element as Autodesk.Revit.DB.Plumbing.PipeSegment;
                    pipeSegmentDefinition = new PipeSegmentDefinition();
                    pipeSegmentDefinition.RoughNess = pipeSegment.Roughness.F2m();
                    pipeSegmentDefinition.MepSizeDefinitions = new List<MepSizeDefinition>();
                    // With no sizes, the range stays at double.MaxValue to double.MinValue.
                    double minSize = double.MaxValue;
                    double maxSize = double.MinValue;
                    foreach (MEPSize mepSize in pipeSegment.GetSizes())
                    {
                        double nominalDiameter = Math.Round(mepSize.NominalDiameter.F2m(), 3);
                        pipeSegmentDefinition.MepSizeDefinitions.Add(new MepSizeDefinition(nominalDiameter, Math.Round(mepSize.OuterDiameter.F2m(), 3), Math.Round(mepSize.InnerDiameter.F2m(), 3)));
                        if (minSize > nominalDiameter)
                            minSize = nominalDiameter;
                        if (maxSize < nominalDiameter)
                            maxSize = nominalDiameter;
                    }
                    Element scheduleType = DocumentClasses.GetElement(m_document, pipeSegment.ScheduleTypeId);
                    if (scheduleType != null)
                        pipeSegmentDefinition.PipeScheduleTypeName = scheduleType.Name;
                    // revitMaterial stays null when the segment has no material element or that
                    // element is not a Material.
                    Element material = DocumentClasses.GetElement(m_document, pipeSegment.MaterialId);
                    if (material != null)
                    {
                        pipeSegmentDefinition.MaterialName = material.Name;
                        revitMaterial = material as Material;
                    }

                    routingRuleDefinition = new RoutingRuleDefinition(TMRoutingPreferenceRuleGroupType.Segment, pipeSegmentDefinition.MaterialName, pipeSegmentDefinition.PipeScheduleTypeName, minSize, maxSize);
                    routingRuleDefinition.Description = routingRule.Description;

                }
            }

            return routingRuleDefinition;
        }

        /// <summary>
        /// Copies the rules of one group in index order, skipping nulls. Returns an empty list for
        /// a null manager.
        /// </summary>
        private IList<RoutingPreferenceRule> GetRoutingRules( RoutingPreferenceManager routingManager, RoutingPreferenceRuleGroupType ruleGroupType )
        {
            IList<RoutingPreferenceRule> rules = new List<RoutingPreferenceRule>();
            if (routingManager == null)
                return rules;

            int cnt = routingManager.GetNumberOfRules( ruleGroupType);
            for (int i = 0; i != cnt; i++)
            {
                RoutingPreferenceRule routingRule = routingManager.GetRule(ruleGroupType, i);
                if (routingRule == null)
                    continue;
                rules.Add(routingRule);
            }
            return rules;
        }

        #endregion
    }
}
