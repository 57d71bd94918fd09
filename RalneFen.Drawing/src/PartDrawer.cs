using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using RalneFen.Definitions;
using RalneFen.RevitLayer;

namespace RalneFen.Drawing
{
    /// <summary>
    /// Draws family containers in the active document: one at a transform (inside the caller's
    /// RvtTransaction), or all of a list side by side from an insertion point.
    /// </summary>
    public class PartDrawer
    {
        private readonly UIApplication m_uiApplication;

        public PartDrawer(UIApplication uiApplication)
        {
            m_uiApplication = uiApplication;
        }

        public RvtTransaction RvtTransaction { get; set; }

        /// <summary>
        /// The level new instances are placed on; none when not set.
        /// </summary>
        public Level RvtLevel { get; set; }

        private Document Document
        {
            get { return m_uiApplication.ActiveUIDocument.Document; }
        }

        /// <summary>
        /// Loads the container's symbol and places an instance at the transform's origin, turned about Z
        /// as its X basis is; null when the symbol can't be loaded or placed.
        /// </summary>
        public DrawingObject Draw(FamilyContainer familyContainer, Transform transform)
        {
            if (familyContainer == null || transform == null)
            {
                return null;
            }

            FamilySymbol symbol = FamilyContainerHelper.LoadFamilySymbol(Document, familyContainer);
            if (symbol == null)
            {
                return null;
            }

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }

            FamilyInstance instance = RvtLevel != null
                ? Document.Create.NewFamilyInstance(transform.Origin, symbol, RvtLevel, StructuralType.NonStructural)
                : new FamilyPlacer(Document).CreateFamilyInstance(symbol, transform.Origin);
            if (instance == null)
            {
                return null;
            }

            double angle = XYZ.BasisX.AngleOnPlaneTo(transform.BasisX, XYZ.BasisZ);
            if (!angle.Equals(0))
            {
                Line axis = Line.CreateBound(transform.Origin, transform.Origin + XYZ.BasisZ);
                ElementTransformUtils.RotateElement(Document, instance.Id, axis, angle);
            }

            FamilyContainerHelper.SetInstanceParameters(instance, familyContainer, false);
            return new DrawingObject(instance);
        }

        /// <summary>
        /// Loads the symbol of every container and places one instance of each, side by side from the
        /// insertion point; with errorReportOnly failures are only reported. False when nothing could be loaded.
        /// </summary>
        public bool PlaceAllFamilyContainers(IList<FamilyContainer> familyContainers, XYZ insertionPoint, bool errorReportOnly)
        {
            Dictionary<FamilyContainer, ElementId> symbolForContainer = new Dictionary<FamilyContainer, ElementId>();
            using (Transaction t = new Transaction(Document, "Load families"))
            {
                t.Start();
                foreach (FamilyContainer familyContainer in familyContainers)
                {
                    FamilySymbol symbol = FamilyContainerHelper.LoadFamilySymbol(Document, familyContainer);
                    if (symbol != null && !symbolForContainer.ContainsKey(familyContainer))
                    {
                        symbolForContainer.Add(familyContainer, symbol.Id);
                    }
                }

                t.Commit();
            }

            if (symbolForContainer.Count.Equals(0))
            {
                return false;
            }

            return new PlacementTools(m_uiApplication).PlaceFamilySymbols(symbolForContainer, insertionPoint, errorReportOnly);
        }
    }
}
