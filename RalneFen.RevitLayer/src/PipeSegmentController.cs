/*
 * Creates, finds and reads pipe segments and duct sizes in one Revit document, which is fixed in
 * the constructor. SetPipeTypeParameters resolves a material and a schedule type, then creates a
 * segment with millimetre sizes converted to feet. GetElementByName is the name lookup that the
 * other methods share. SetPipeTypeParameters and AddDuctSize change the document, which Revit
 * permits only inside an open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;

namespace RalneFen.RevitLayer
{
    public class PipeSegmentController
    {
        /// <summary>
        /// Document for every collector, GetElement call and creation in this class; it is set once
        /// by the constructor.
        /// </summary>
        private Document _workingDocument;


        public PipeSegmentController(Document document)
        {
            _workingDocument = document;
        }

        /// <summary>
        /// Sets the given connectionType with it's sizes and schedule type for the given pipe.
        /// </summary>
        /// <param name="pipe"></param>
        /// <param name="connectionTypeName"></param>
        public void SetPipeTypeParameters(Pipe pipe, string connectionTypeName, string pipeMaterialName, IList<double> diameters, IList<double> innerDiameters, IList<double> outerDiameters)
        {

            //Material
            Material material = GetElementByName(pipeMaterialName, typeof(Material)) as Material;
            // Without a material of exactly this name, nothing is created and the method returns
            // silently.
            if (material == null)
            {
                return;
            }


            //Schedule type
            PipeScheduleType pipeScheduleType = (_workingDocument.GetElement(pipe.PipeSegment.ScheduleTypeId) as PipeScheduleType);
            // Falls back to a schedule type named "default". If there is none, the first
            // PipeScheduleType in the document is duplicated under that name.
            if (pipeScheduleType == null)
            {
                string name = "default";
                pipeScheduleType = GetElementByName(name, typeof(PipeScheduleType)) as PipeScheduleType;
                if (pipeScheduleType == null)
                {
                    ElementType sourceType = new FilteredElementCollector(_workingDocument).OfClass(typeof(PipeScheduleType)).FirstElement() as ElementType;
                    pipeScheduleType = sourceType.Duplicate(name) as PipeScheduleType;
                }
            }


            //Pipe SEGMENT
            ElementId segmentId;
            // An existing segment named "<material> - <schedule>" or "<material> - default" stops
            // the method, so sizes are never added to an existing segment; for material "Copper"
            // and schedule "default" both lookups search for "Copper - default".
            if ((segmentId = GetSegmentByIds(material.Id, pipeScheduleType.Id)) != ElementId.InvalidElementId)
            {
                return;
            }


            IList<MEPSize> sizeList = new List<MEPSize>();
            // The three lists are read at the same index, so innerDiameters and outerDiameters
            // need at least diameters.Count entries; each size is marked for use in size lists and
            // in sizing.
            for (int i = 0; i < diameters.Count; i++)
            {
                //The thickness is determined by the outer and inner diameter parameter. We assume that the active project unit is mm.
                MEPSize meps = new MEPSize(mm2F(diameters[i]), mm2F(innerDiameters[i]), mm2F(outerDiameters[i]), true,true);
                sizeList.Add(meps);
            }

            PipeSegment newSegment = PipeSegment.Create(_workingDocument, material.Id, pipeScheduleType.Id, sizeList);
            // Roughness of 0.1 mm, stored in feet as about 0.000328.
            newSegment.Roughness = mm2F(0.1);
            newSegment.Description = pipeMaterialName + " - " + connectionTypeName;
            
        }

        //Convert a value in mm to feet
        private double mm2F(double mmValue)
        {
            // Revit stores lengths internally in feet, and one foot is 304.8 mm, so 15 mm becomes
            // about 0.0492.
            return mmValue / 304.8;
        }

        /// <summary>
        /// Returns InvalidElementId for invalid input or when no segment has either of the two
        /// candidate names. A segment named for the given schedule type wins over one named for the
        /// "default" schedule.
        /// </summary>
        private ElementId GetSegmentByIds(ElementId materialId, ElementId pipeScheduleTypeId)
        {
            //Null entered
            if (materialId == ElementId.InvalidElementId || pipeScheduleTypeId == ElementId.InvalidElementId)
            {
                return ElementId.InvalidElementId;
            }

            Element material = _workingDocument.GetElement(materialId);
            Element pipeScheduleType = _workingDocument.GetElement(pipeScheduleTypeId);
            
            string name = material.Name + " - " + pipeScheduleType.Name;
            Element element = GetElementByName(name, typeof(PipeSegment));
            if (element != null) return element.Id;

            name = material.Name + " - default";
            element = GetElementByName(name, typeof(PipeSegment));
            if (element != null) return element.Id;

            return ElementId.InvalidElementId;
        }

        private Element GetElementByName(string name, Type elementType)
        {
            Element element = null;
            // The Where clause already demands an exact, case-sensitive name match.
            var collector = new FilteredElementCollector(_workingDocument).OfClass(elementType).Where(e => e.Name.Equals(name));

            if (collector == null)
            {
                return element;
            }

            foreach (Element e in collector)
            {
                // The runtime type must equal elementType exactly, so derived types are skipped;
                // the first match is returned, or null if there is none.
                if (e.GetType().Equals(elementType) && e.Name.ToLower().Equals(name.ToLower()))
                {
                    element = e;
                    break;
                }
            }
            return element;
        }
        
        /// <summary>
        /// Takes the part id of the first segment rule, because the loop stops at the first
        /// non-null id even when it is InvalidElementId. Returns null for a null pipe type or when
        /// no segment is found.
        /// </summary>
        public ICollection<MEPSize> GetPipeSizes(PipeType pipeType)
        {
            if (pipeType == null)
            {
                return null;
            }

            ElementId id = null;

            // look thru routing preferences via the preferences manager
            for (int i = 0; i < pipeType.RoutingPreferenceManager.GetNumberOfRules(RoutingPreferenceRuleGroupType.Segments); i++)
                {
                    id = pipeType.RoutingPreferenceManager.GetRule(RoutingPreferenceRuleGroupType.Segments, i).MEPPartId;
                    if (id != null)
                    {
                        break;
                    }
                }

            if (id == null || id == ElementId.InvalidElementId)
                {
                    // With no usable rule, the manager is asked for the segment that matches a
                    // condition with a nominal diameter of 0.
                    RoutingCondition routingCondition = new RoutingCondition(0);
                    RoutingConditions routingConditions = new RoutingConditions(RoutingPreferenceErrorLevel.None);
                    routingConditions.AppendCondition(routingCondition);
                    id = pipeType.RoutingPreferenceManager.GetMEPPartId(RoutingPreferenceRuleGroupType.Segments, routingConditions);
                }
                   
            if (id == null || id == ElementId.InvalidElementId)
            {
                return null;
            }

            return (_workingDocument.GetElement(id) as PipeSegment).GetSizes();
        }

        public ICollection<MEPSize> GetPipeSizes(ElementId materialId, ElementId pipeScheduleTypeId)
        {
            // Sizes of the segment found by material and schedule name; null is returned when no
            // PipeSegment is resolved.
            ElementId pipeSegmentId = GetSegmentByIds(materialId, pipeScheduleTypeId);
            if (pipeSegmentId == null)
            {
                return null;
            }

            PipeSegment pipe = _workingDocument.GetElement(pipeSegmentId) as PipeSegment;
            if (pipe == null)
            {
                return null;
            }

            return pipe.GetSizes();
        }

        public ICollection<MEPSize> GetDuctSizes(int ductShapeValue)
        {
            DuctSizeSettings ductSizeSettings = DuctSizeSettings.GetDuctSizeSettings(_workingDocument);
            // The integer is cast directly to DuctShape. The sizes are copied into a new
            // collection that the caller can change without touching the settings.
            DuctShape ductShape = (DuctShape)ductShapeValue;
            ICollection<MEPSize> mepSizes = new System.Collections.ObjectModel.Collection<MEPSize>();
            
            foreach (MEPSize mepSize in ductSizeSettings[ductShape])
            {
                mepSizes.Add(mepSize);
            }
           
            return mepSizes;
        }

        public bool AddDuctSize(MEPSize mepSize, int ductShapeValue)
        {
            bool added = false;
            // Only shape values 0 to 2 are accepted. Any exception from AddSize is swallowed and
            // reported as false.
            if (mepSize == null || ductShapeValue < 0 || ductShapeValue > 2)
            {
                return added;
            }

            DuctSizeSettings ductSizeSettings = DuctSizeSettings.GetDuctSizeSettings(_workingDocument);

            try
            {
                ductSizeSettings.AddSize((DuctShape)ductShapeValue, mepSize);
                added = true;
            }
            catch
            { }
  
            return added;
        }

        /// <summary>
        /// Walks the segment rules in order. A nominalDiameter of 0 returns the first segment's
        /// name. Otherwise the first segment with a size within 0.005 of nominalDiameter wins, both
        /// in internal feet. If nothing matches, the last segment examined is returned, or null
        /// when there are no rules.
        /// </summary>
        public string GetRvtPipeMaterialName(Pipe pipe, double nominalDiameter)
        {
            PipeType pipeType = pipe.PipeType;
            string pipeMaterialName = null;
            RoutingPreferenceManager routingPreferenceManager = pipeType.RoutingPreferenceManager;

            // look thru routing preferences via the preferences manager
            for (int i = 0; i < routingPreferenceManager.GetNumberOfRules(RoutingPreferenceRuleGroupType.Segments); i++)
            {
                RoutingPreferenceRule routingRule = routingPreferenceManager.GetRule(RoutingPreferenceRuleGroupType.Segments, i);
                // Each segment wrapper is disposed before the next rule is read.
                using (PipeSegment pipeSegment = pipe.Document.GetElement(routingRule.MEPPartId) as PipeSegment)
                {
                    pipeMaterialName = pipeSegment.Name;
                    if (nominalDiameter == 0)
                    {
                        return pipeMaterialName;
                    }

                    foreach (MEPSize size in pipeSegment.GetSizes())
                    {
                        // Example: a nominal diameter of 0.0492 matches a stored size of 0.049
                        // because the difference, 0.0002, is below 0.005.
                        if (Math.Abs(size.NominalDiameter - nominalDiameter) < 0.005)
                        {
                            return pipeMaterialName;
                        }
                    }
                }
            }
            return pipeMaterialName;
        }
    }

}
