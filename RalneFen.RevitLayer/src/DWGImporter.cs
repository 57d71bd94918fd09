using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Provides methods to import and export DWG files
    /// </summary>
    public class DWGImporter
    {
        private Document m_workingDocument;
        private Autodesk.Revit.ApplicationServices.Application m_revit;

        /// <summary>
        /// Initializes a new instance of the DWGImporter class
        /// </summary>
        /// <param name="revitApplication">the revit app</param>
        /// <param name="document">the working document</param>
        public DWGImporter(Autodesk.Revit.ApplicationServices.Application revitApplication, Document document)
        {
            m_revit = revitApplication;
            m_workingDocument = document;
        }

        /// <summary>
        /// Import a DWG file into the project
        /// </summary>
        /// <param name="path">the path of the dwg</param>
        /// <returns>the import element</returns>
        public Element ImportDWG(string path)
        {
            Element returnValue = null;

            // Get3DView can return null; the null view is still passed to Import, so a caller in a
            // document without any 3D view depends on what Import does with it.
            View view = Get3DView();

            // The overload fills the id even if the import places nothing; GetElement then yields
            // null and no unpin is attempted.
            ElementId id = ImportDWG(path, view);

            returnValue = m_workingDocument.GetElement(id);

            if (returnValue != null)
            {
                // Imported instances are unpinned so that later move, rotate or mirror calls on
                // the returned element are not blocked by the pin.
                returnValue.Pinned = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Import the DWG into the current view
        /// </summary>
        /// <param name="path">the path of the dwg</param>
        /// <param name="view">the view where to import</param>
        /// <returns>the element id of the import object</returns>
        public ElementId ImportDWG(string path, View view)
        {
            DWGImportOptions dwgOptions = new DWGImportOptions();
            // Centered placement with OrientToView off puts the drawing at the view's center in
            // model orientation, independent of the camera of the 3D view.
            dwgOptions.Placement = ImportPlacement.Centered;
            dwgOptions.OrientToView = false;
            // Inverted color mode swaps black and white, so that lines drawn for a dark CAD
            // background stay visible on a light model background.
            dwgOptions.ColorMode = ImportColorMode.Inverted;
            // Only layers visible in the file are brought in; hidden or frozen layers are dropped
            // at import time.
            dwgOptions.VisibleLayersOnly = true;

            // Stays InvalidElementId when Import does not assign a new element.
            ElementId id = ElementId.InvalidElementId;

            m_workingDocument.Import(path, dwgOptions, view, out id);

            return id;
        }

        /// <summary>
        /// Exports the given View to the specified family file as 3D symbol.
        /// </summary>
        /// <param name="path">The path for exporting file.</param>  
        /// <param name="fileName">The name of the file. Note: If the export format DWF or DWFx is used, the drawing name will be appended to this file name.</param>
        /// <param name="views">Set of one or multiple view ids, usually 3d symbol view are exported. If the export format is DWF, DWFx, or IFC, then you can specify as many 3d views as you wish.</param>
        /// <param name="exportOptions">Export Options for save</param>
        /// <returns>Returns true if the export was successful, and false otherwise.</returns>  
        public bool ExportFamily(string path, string fileName, ICollection<ElementId> views, DWGExportOptions exportOptions)
        {
            return m_workingDocument.Export(path, fileName, views, exportOptions);
        }

        /// <summary>
        /// Exports the given FamilyType to the specified family file as Autodesk AutoCAD DWG (*.dwg) file.
        /// </summary>
        /// <param name="path">The path for exporting file.</param>  
        /// <param name="fileName">The name of the file. Note: If the export format DWF or DWFx is used, the drawing name will be appended to this file name.</param>
        /// <param name="typeName">The name of the type (Subtype) in the document. This parameter need to be passed, for example, "DWFx file - 1.2:1.5" when export Autodesk Design Review (*DWF) or (*DWFx) file. </param>
        /// <param name="exportOptions">Export Options for save</param>
        /// <returns>Returns true if the export was successful, and false otherwise.</returns> 
        public bool ExportFamily(string path, string fileName, string typeName, DWGExportOptions exportOptions)
        {
            bool returnvalue = false;

            View view = Get3DView();

            if (view == null)
            {
                return returnvalue;
            }

            // Every change in this transaction is rolled back after the export, so the type switch
            // and the deleted connectors only exist while the file is written.
            using (Transaction transaction = new Transaction(m_workingDocument, "set type"))
            {
                transaction.Start();

                // A type name is only looked up in family documents; in a project or with an empty
                // name the current type is exported unchanged.
                if (m_workingDocument.IsFamilyDocument && (!string.IsNullOrEmpty(typeName)))
                {
                    var familyManager = m_workingDocument.FamilyManager;
                    FamilyType type = null;
                    foreach (FamilyType potentialType in familyManager.Types)
                    {
                        // Matches case-insensitively and takes the first hit; an unknown name
                        // leaves the current type as it was.
                        if (potentialType.Name.Equals(typeName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            type = potentialType;
                            break;
                        }
                    }
                    if (type != null)
                    {
                        familyManager.CurrentType = type;
                    }
                }

                FilteredElementCollector collector = new FilteredElementCollector(m_workingDocument).OfClass(typeof(ConnectorElement));

                // Connector elements are removed so they are not written into the exported
                // drawing; the rollback restores them.
                m_workingDocument.Delete(collector.ToElementIds());

                ICollection<ElementId> elementIds = new System.Collections.ObjectModel.Collection<ElementId>();

                // Only the chosen 3D view is exported, so the drawing shows the family as seen in
                // that view.
                elementIds.Add(view.Id);

                returnvalue = ExportFamily(path, fileName, elementIds, exportOptions);

                // RollBack also runs on success; the exported file is already written and keeps
                // the changed state.
                transaction.RollBack();
            }

            return returnvalue;
        }

        /// <summary>
        /// Export a FamilyInstance in its viewbox (as 3D View)
        /// </summary>
        /// <param name="familyInstance">the familiy instance</param>
        /// <param name="path">the path where to export</param>
        /// <param name="fileName">the file name (without extension).</param>
        /// <param name="exportOptions">Export Options for save</param>
        /// <returns>if export was succesful</returns>
        public bool ExportFamilyInstance(FamilyInstance familyInstance, string path, string fileName, DWGExportOptions exportOptions)
        {
            bool returnvalue = false;

            if (familyInstance == null)
            {
                return returnvalue;
            }

            View view = Get3DView();

            if (view == null)
            {
                return returnvalue;
            }

            // The view id list is built, but no export call follows, so this method returns false
            // for every input.
            ICollection<ElementId> elementIds = new System.Collections.ObjectModel.Collection<ElementId>();

            elementIds.Add(view.Id);

            return returnvalue;
        }

        /// <summary>
        /// Get a view by its name in the document
        /// </summary>
        /// <param name="name">name of the view</param>
        /// <returns>the view</returns>
        private View GetViewByName(string name)
        {
            View returnValue = null;

            IEnumerable<Autodesk.Revit.DB.Element> viewCollection = new FilteredElementCollector(m_workingDocument).OfClass(typeof(View))
                      .Where(e => e.Name.Equals(name));

            // A LINQ Where result is never null, so this check never returns; an empty match ends
            // in the loop and yields null.
            if (viewCollection == null)
            {
                return returnValue;
            }

            foreach (Element e in viewCollection)
            {
                returnValue = e as View;

                if ((returnValue != null) && (returnValue.Name.Equals(name)))
                {
                    return returnValue;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Get the default 3D view of the document, or else the first 3D view
        /// </summary>
        /// <returns>the 3D view</returns>
        private View Get3DView()
        {
            View returnValue = null;

            FilteredElementCollector collector = new FilteredElementCollector(m_workingDocument).OfClass(typeof(View3D));
            // The collector is enumerated twice; a FilteredElementCollector can be iterated again,
            // so the fallback below sees all 3D views.
            returnValue = collector.Where(vw => vw.Name == "{3D}").FirstOrDefault() as View3D;

            if (returnValue == null)
            {
                returnValue = collector.FirstOrDefault() as View3D;
            }

            return returnValue;
        }
    }
}
