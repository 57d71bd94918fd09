using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using lib = RalneFen.RevitLayer.DocumentClasses;
using Obsatia.Technics.Catalog;
using RalneFen.RevitLayer;

namespace RalneFen.Drawing
{
    /// <summary>
    /// Class help with the Revit Pre selection API
    ///
    /// It supports both onCheck and noCheck of xdata in the dimension
    /// </summary>
    public class PreSelection
    {
        #region Fields

        /// <summary>
        /// May be null; UiDocument then falls back to the global Revit object on first read.
        /// </summary>
        private UIDocument m_uiDocument;

        #endregion Fields

        #region Constructors

        public PreSelection(UIDocument uiDocument)
        {
            m_uiDocument = uiDocument;
        }

        #endregion Constructors

        #region Properties

        public UIDocument UiDocument
        {
            get
            {
                if (m_uiDocument == null)
                {
                    m_uiDocument = RevitLayerGlobal.RevObj.UIDocument;
                }

                return m_uiDocument;
            }
            set => m_uiDocument = value;
        }

        /// <summary>
        /// Reads through UiDocument so the global fallback applies here too.
        /// </summary>
        public Document WorkingDocument { get => UiDocument.Document; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the first found dimension from a Revit PreSelection workingset
        /// </summary>
        /// <returns></returns>
        public ShapeDimension GetDimension(bool checkXData)
        {
            // Stays the default value when nothing is preselected.
            ShapeDimension sd = default;

            // CheckXData is set before SetPreSelected so it applies when the working set is built.
            DrawingManager dm = new DrawingManager(UiDocument)
            {
                CheckXData = checkXData
            };

            dm.SetPreSelected();

            // First found element with a dimension
            if (dm.WorkingSet != null && dm.WorkingSet.Count > 0)
            {
                // Only the first working set entry is used, in working set order, even if it has
                // no dimension.
                sd = new ElementInfo().GetDimensionOfElement(dm.WorkingSet[0].ElementId);
            }

            return sd;
        }


        /// <summary>
        /// Gets the first found Element from a Revit PreSelection workingset
        /// </summary>
        /// <returns></returns>
        public Element GetElement(bool checkXData)
        {
            Element element = null;

            DrawingManager dm = new DrawingManager(UiDocument)
            {
                CheckXData = checkXData
            };

            dm.SetPreSelected();

            // First found element
            if (dm.WorkingSet != null && dm.WorkingSet.Count > 0)
            {
                ElementId id = dm.WorkingSet[0].ElementId;

                // Ids are compared by integer value, so the invalid id is skipped and the result
                // stays null.
                if (id.IntegerValue != ElementId.InvalidElementId.IntegerValue)
                {
                    element = lib.GetElement(WorkingDocument, id);
                }
            }

            return element;
        }

        /// <summary>
        /// Gets a list of Elements from a Revit PreSelection workingset
        /// </summary>
        /// <returns></returns>
        public List<Element> GetElements(bool checkXData)
        {
            // Returns an empty list, never null, when nothing is preselected.
            List<Element> elements = new List<Element>();

            DrawingManager dm = new DrawingManager(UiDocument)
            {
                CheckXData = checkXData
            };

            dm.SetPreSelected();

            if (dm.WorkingSet != null && dm.WorkingSet.Count > 0)
            {
                foreach (DrawingObject drawingObject in dm.WorkingSet)
                {
                    ElementId id = drawingObject.ElementId;

                    if (id.IntegerValue != ElementId.InvalidElementId.IntegerValue)
                    {
                        // Whatever lib.GetElement returns is added as is, so the list may hold
                        // nulls.
                        elements.Add(lib.GetElement(WorkingDocument, id));
                    }
                }
            }

            return elements;
        }

        /// <summary>
        /// Gets the full workingset
        /// </summary>
        /// <returns></returns>
        public ObjectFilter GetWorkingSet(bool checkXData)
        {
            // CheckXData is set before SetPreSelected so it applies when the working set is built.
            DrawingManager dm = new DrawingManager(UiDocument)
            {
                CheckXData = checkXData
            };

            dm.SetPreSelected();

            // May be null if SetPreSelected built no working set.
            return dm.WorkingSet;
        }

        #endregion Methods
    }
}
