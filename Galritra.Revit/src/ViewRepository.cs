/*
 * Builds documentation views in a Revit document for selected elements, assemblies, groups, rooms,
 * levels, sheets or scope boxes. CreateViewsforElements turns a DocumentationLayout into one
 * source value per item and passes each one to CreateViewsforElement. That method computes
 * orientation and bounds once through GetElementInfo, then in one transaction looks up legends,
 * builds schedules and, for each view definition inside its own subtransaction, makes a 3D,
 * duplicated, plan, detail or section view. Each view is tagged with documentation parameters and
 * compared with earlier tagged views, so a matching earlier view is reported with a status and the
 * new one is rolled back. Crop boxes come from GetTransformedBoundingBox and its direction,
 * dimension, origin and axis helpers. Views queued for rotation have their crop or section box
 * element turned after the main transaction commits, because finding that element opens
 * transactions of its own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Autodesk.Revit.DB;
using Galritra.Global;
using Galritra.Revit.DependencyResolver;
using RalneFen.ExtensibleStorage;
using Galritra.Revit.Resources;
using RalneFen.Definitions;
using RalneFen.Revit20xx;
using FilterRule = Autodesk.Revit.DB.FilterRule;
using View = Autodesk.Revit.DB.View;
using ViewSchedule = Autodesk.Revit.DB.ViewSchedule;
using ScheduleDefinition = RalneFen.Definitions.ScheduleDefinition;

namespace Galritra.Revit
{
    /// <summary>
    /// Holds one Revit document plus per-run state. The progress counters, the mm-to-feet margins
    /// and the rotation queues are fields, so calls on one instance share them;
    /// CreateViewsforElements resets all of them except the plan rotation queue and LogItems.
    /// </summary>
    public class ViewRepository : IViewRepository
    {
        /// <summary>
        /// Semicolon-separated category names that GetAllElements leaves out when its all flag is
        /// false. Entries are compared by exact equality with Category.Name, so they only match a
        /// document whose category names use the same spelling and language.
        /// </summary>
        private const string _categories =
            "Air Terminal Tags;Curtain Panel Tags;Viewports;Automatic Sketch Dimensions;Color Fill Legends;Elevations;Primary Contours;Raster Images;Sheets;Spot Elevations;Stair Paths;Text Notes;Data Device Tags;Lines;Multi-Category Tags;Spot Slopes;Detail Item Tags;Door Tags;Duct Accessory Tags;Duct Fitting Tags;Electrical Equipment Tags;Electrical Fixture Tags;Fire Alarm Device Tags;Flex Duct Tags;Area Load Tags;Flex Pipe Tags;Duct Tags;Nurse Call Device Tags;Floor Tags;Furniture System Tags;Furniture Tags;Generic Annotations;Generic Model Tag;Generic Model Tags;Grid Heads;Internal Area Load Tags;Internal Line Load Tags;Area Tags;Internal Point Load Tags;Keynote Tags;Level Heads;Lighting Device Tags;Lighting Fixture Tags;Line Load Tags;Mass Tags;Material Tags;Mechanical Equipment Tags;Parking Tags;Brace In Plan View Symbols;Pipe Accessory Tags;Pipe Fitting Tags;Pipe Tags;Planting Tags;Plumbing Fixture Tags;Point Load Tags;Property Line Segment Tags;Property Tags;Revision Cloud Tags;Roof Tags;Callout Heads;Room Tags;Section Marks;Security Device Tags;Site Tags;Span Direction Symbol;Specialty Equipment Tags;Spot Eevation Symbols;Sprinkler Tags;Stair Tags;Structural Area Reinforcement Symbols;Casework Tags;Structural Area Reinforcement Tags;Structural Beam System Tags;Structural Column Tags;Structural Connention Tags;Structural Foundation Tags;Structural Framing Tags;Structural Path Reinfordement Symbols;Structural Path Reinfordement Tags;Structural Rebar Tags;Telephone Device Tags;Ceiling Tags;Title Blocks;View Reference;View Titles;Wall Tags;Window Tags;Wire Tags;Wire Tick Marks;Detail Item;Boundary Conditions;Communication Device Tags;Font File;Import - export;Keynote Files;Lettertype;Mlib;PAT arceringen;Project File;Shared Parameter;System family;Connection Symbols;Template Family;Template Project;extern;Cameras;Dimensions;Views;Grids;Guide Grid";

        /// <summary>
        /// Absolute tolerance for IsAlmostZero and IsPerpendicular. It is applied to raw
        /// coordinates and dot products, not to normalized values.
        /// </summary>
        private const double _eps = 1.0e-9;

        /// <summary>
        /// Side margin in feet: the layout's BBSideOffset divided by FEET_TO_MM. It widens 3D
        /// section boxes on both X and Y sides and adds twice its value to crop width and depth.
        /// Only CreateViewsforElements sets it, so a direct call to CreateViewsforElement uses the
        /// last layout's margins, or zero before any layout.
        /// </summary>
        private double m_bbXY;
        /// <summary>
        /// Top margin in feet from BBTopOffset. It is added above the 3D section box and to the
        /// crop height, and it raises the crop origin in GetOrigin.
        /// </summary>
        private double m_bbZU;
        /// <summary>
        /// Bottom margin in feet from BBBottomOffset. It is the counterpart of m_bbZU below the
        /// element, and it lowers the origin in GetTransformedBoundingBox.
        /// </summary>
        private double m_bbZD;

        /// <summary>
        /// The document that every lookup, transaction and new view works on; fixed at
        /// construction.
        /// </summary>
        private readonly Document _document;
        /// <summary>
        /// Source of phase, legend, schedule, viewport, scope box, assembly and part lookups. It is
        /// built with the resource language that is current at construction.
        /// </summary>
        private readonly CollectionRepository _collectionrepository;

        /// <summary>
        /// Expected number of schedule and view steps for the whole layout, used only as the
        /// denominator of the progress text. Example: 3 selected elements, 2 view definitions and 1
        /// schedule give 3 × (2 + 1) = 9. Legends are not counted.
        /// </summary>
        private int m_totalViewCount;
        /// <summary>
        /// Steps started so far. It is incremented before each schedule and each view definition is
        /// attempted, so failed and reused views count too; NumCreatedViews exposes it.
        /// </summary>
        private int m_currentViewCount;

        /// <summary>
        /// Raised at the start of each source and at every schedule and view step. It is invoked
        /// directly, so with no handler attached the first call throws inside the outer try, which
        /// logs the error and rolls back that source's transaction.
        /// </summary>
        public event CustomEventHandlers.OnSpecificProgressChanged specificProgressChanged;

        /// <summary>
        /// When true, CreateViewsforElement skips the legend and schedule passes and builds only
        /// the view definitions.
        /// </summary>
        private bool m_isDocumentationLT;

        /// <summary>
        /// With the new created views fillled, to plot automaticly
        /// </summary>
        /// <value></value>
        public int NumCreatedViews => m_currentViewCount;

        /// <summary>
        /// Wrapper over m_isDocumentationLT. It is read inside every per-source transaction, so it
        /// must be set before CreateViewsforElements runs.
        /// </summary>
        public bool IsDocumentationLT
        {
            get { return m_isDocumentationLT; }
            set { m_isDocumentationLT = value; }
        }

        /// <summary>
        /// Message List of Action
        /// </summary>
        /// <value></value>
        public List<LogItem> LogItems = new List<LogItem>();

        /// <summary>
        /// CreateView fills this when it computes a turned plan crop for a facing other than +Y.
        /// After the next committed view, a non-empty dictionary queues that view for crop-box
        /// rotation and is then cleared. The field is readonly and is reset nowhere else.
        /// </summary>
        readonly Dictionary<int, int> _planItemsToRotate = new Dictionary<int, int>();
        /// <summary>
        /// View ids whose crop or section box element is rotated after the main transaction. The
        /// dictionary is recreated at the start of each CreateViewsforElement call. Values are
        /// placeholders of -1: only the keys are read, and a key of -1 is skipped.
        /// </summary>
        Dictionary<int, int> _itemsToRotate = new Dictionary<int, int>();

        /// <summary>
        /// Result of the last CreateViewsforElements call, keyed by view data and holding the
        /// status decided for each view.
        /// </summary>
        private Dictionary<ViewDataforSheet, SheetItemStatus> m_viewInfoList = new Dictionary<ViewDataforSheet, SheetItemStatus>();

        //---------------------------------
        //Load the document to extract - specifically from Autodesk

        /// <summary>
        /// ViewRepository
        /// </summary>
        /// <param name="document"></param>
        public ViewRepository(object document)
        {
            // The parameter is typed object but must be a Revit Document; anything else throws
            // InvalidCastException here.
            _document = (Document)document;
            _collectionrepository = new CollectionRepository(_document, GalritraResourceManager.Language);
        }

        /// <summary>
        /// ViewRepository
        /// </summary>
        /// <param name="document"></param>
        public ViewRepository(object document, string language)
        {
            _document = (Document)document;
            // Assigning the static Language changes it for every other user of the resource
            // manager, not only this instance, before the collection repository captures it.
            GalritraResourceManager.Language = language;
            _collectionrepository = new CollectionRepository(_document, GalritraResourceManager.Language);
        }

        //--------------------------------------------------
        //Count views in documentationLayout


        /// <summary>
        /// CreateViewsforElements
        /// </summary>
        /// <param name="documentationLayout"></param>
        /// <returns></returns>
        public Dictionary<ViewDataforSheet, SheetItemStatus> CreateViewsforElements(DocumentationLayout documentationLayout)
        {
            // Each call starts a fresh result dictionary and fresh counters; the dictionary
            // returned by an earlier call is left untouched.
            m_viewInfoList = new Dictionary<ViewDataforSheet, SheetItemStatus>();
            m_totalViewCount = 0;

            // Layout offsets are in millimetres and the Revit API works in feet, hence the
            // division by FEET_TO_MM.
            m_bbXY = documentationLayout.SheetLayout.BBSideOffset / ScheduleRepository.FEET_TO_MM;
            m_bbZU = documentationLayout.SheetLayout.BBTopOffset / ScheduleRepository.FEET_TO_MM;
            m_bbZD = documentationLayout.SheetLayout.BBBottomOffset / ScheduleRepository.FEET_TO_MM;

            m_currentViewCount = 0;

            // Each case sets the progress total and builds one source per selection in the form
            // CreateViewsforElement parses. Element types not listed here create nothing and
            // return an empty dictionary.
            switch (documentationLayout.ElementType)
            {
                case DocumentationElementType.SingleElements:
                case DocumentationElementType.CurrentProject:

                    // SingleElements and CurrentProject pass each selected element's Id directly
                    // as the source rather than a composed string.
                    m_totalViewCount = documentationLayout.SelectedElements.Count * (documentationLayout.ViewLayout.Views.Count + documentationLayout.ScheduleDefinitions.Count);

                    foreach (var element in documentationLayout.SelectedElements)
                    {
                        m_viewInfoList.AddRange(CreateViewsforElement(element.Id, documentationLayout));
                    }

                    break;
                case DocumentationElementType.ElementTypes:
                    m_totalViewCount = documentationLayout.RalneFenSelections.Count * (documentationLayout.ViewLayout.Views.Count + documentationLayout.ScheduleDefinitions.Count);

                    foreach (var selection in documentationLayout.RalneFenSelections)
                    {
                        // RalneFenSelections keys are parsed as integer element ids. A non-numeric
                        // key throws FormatException before any view is made.
                        var assemblyElements = _collectionrepository.GetGroupElements(int.Parse(selection.Key));

                        // Builds 'Value_Key:members|Key'. CreateViewsforElement takes the id after
                        // the last '|' as the main element, the text between the last ':' and the
                        // last '|' as the member range, and everything before the last ':' as the
                        // key. Example: Value 'T1', Key '123' and members '4;5' give
                        // 'T1_123:4;5|123', so element 123, range '4;5' and key 'T1_123'.
                        m_viewInfoList.AddRange(CreateViewsforElement(selection.Value + "_" + selection.Key + ":" + assemblyElements + "|" + selection.Key, documentationLayout));
                    }
                    break;
                case DocumentationElementType.AssemblyTypes:
                    m_totalViewCount = documentationLayout.RalneFenSelections.Count * (documentationLayout.ViewLayout.Views.Count + documentationLayout.ScheduleDefinitions.Count);

                    foreach (var selection in documentationLayout.RalneFenSelections)
                    {
                        // Same source layout as the element-type case, but the member list comes
                        // from the assembly members of the selected id.
                        var assemblyElements = _collectionrepository.GetAssemblyElementsAsString(int.Parse(selection.Key));
                        m_viewInfoList.AddRange(CreateViewsforElement(selection.Value + "_" + selection.Key + ":" + assemblyElements + "|" + selection.Key, documentationLayout));
                    }
                    break;
                case DocumentationElementType.Assemblies:
                case DocumentationElementType.AssembliesAndGroupTypes:
                case DocumentationElementType.Groups:
                    // One total covers all three types. The group branch below adds to it, because
                    // a single group selection can expand to several sources.
                    m_totalViewCount = documentationLayout.RalneFenSelections.Count * (documentationLayout.ViewLayout.Views.Count + documentationLayout.ScheduleDefinitions.Count);

                    foreach (var selection in documentationLayout.RalneFenSelections)
                    {
                        if (documentationLayout.ElementType == DocumentationElementType.Assemblies || documentationLayout.ElementType == DocumentationElementType.AssembliesAndGroupTypes)
                        {
                            // Assemblies pass 'Key:Value' unchanged, leaving CreateViewsforElement
                            // to read the main id and the range from Value.
                            m_viewInfoList.AddRange(CreateViewsforElement(selection.Key + ":" + selection.Value, documentationLayout));
                        }
                        if (documentationLayout.ElementType == DocumentationElementType.Groups || documentationLayout.ElementType == DocumentationElementType.AssembliesAndGroupTypes)
                        {
                            // Group values carry their ids before the last '|', and each id
                            // becomes its own source. A value with no '|' makes LastIndexOf return
                            // -1, and Substring then throws ArgumentOutOfRangeException.
                            var ids = selection.Value.Substring(0, selection.Value.LastIndexOf('|')).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            // The base total assumed one source per selection, so the extra ids
                            // are added. Example: 3 ids with 2 view definitions and 1 schedule add
                            // (3 − 1) × 3 = 6.
                            m_totalViewCount = m_totalViewCount + ((ids.Length - 1) * (documentationLayout.ViewLayout.Views.Count + documentationLayout.ScheduleDefinitions.Count));
                            foreach (var id in ids)
                            {
                                m_viewInfoList.AddRange(CreateViewsforElement(id, documentationLayout));
                            }
                        }
                    }
                    break;
                case DocumentationElementType.Rooms:
                case DocumentationElementType.Spaces:

                    m_totalViewCount = documentationLayout.RalneFenSelections.Count * (documentationLayout.ViewLayout.Views.Count + documentationLayout.ScheduleDefinitions.Count);

                    foreach (var selection in documentationLayout.RalneFenSelections)
                    {
                        // Rooms and spaces use 'Key:Value'. With a '|' in Value the trailing id is
                        // the element; otherwise the element is the last ';' entry after the last
                        // ':'.
                        m_viewInfoList.AddRange(CreateViewsforElement(selection.Key + ":" + selection.Value, documentationLayout));
                    }
                    break;

                case DocumentationElementType.Levels:

                    m_totalViewCount = documentationLayout.RalneFenSelections.Count * (documentationLayout.ViewLayout.Views.Count + documentationLayout.ScheduleDefinitions.Count);

                    foreach (var selection in documentationLayout.RalneFenSelections)
                    {
                        // Only the text after the last '|' is kept; with no '|', LastIndexOf gives
                        // -1 and the whole value is used. Example: 'Level 1|345' gives '345'.
                        var dummystrings = selection.Value.Substring(selection.Value.LastIndexOf('|') + 1);

                        m_viewInfoList.AddRange(CreateViewsforElement(dummystrings, documentationLayout));
                    }
                    break;

                case DocumentationElementType.Sheets:
                case DocumentationElementType.SheetsAndGroupedSheets:

                    m_totalViewCount = documentationLayout.SelectedElements.Count * (documentationLayout.ViewLayout.Views.Count + documentationLayout.ScheduleDefinitions.Count);

                    // Sheets make a single pass for the project information element whatever the
                    // selection, while the total still counts every selected element.
                    // GetElementInfo gives this type a fixed box instead of element geometry.
                    m_viewInfoList.AddRange(CreateViewsforElement(_document.ProjectInformation.Id.IntegerValue, documentationLayout));
                    break;
                
                case DocumentationElementType.RevisionSchedule:
                case DocumentationElementType.ScheduleView:
                    // Scope boxes are matched to selected elements by name. FirstOrDefault on the
                    // dictionary returns a default pair with a null Value when nothing matches,
                    // and such elements produce no views.
                    var scopeBoxes = _collectionrepository.GetScopeBoxes();
                    m_totalViewCount = documentationLayout.SelectedElements.Count * (documentationLayout.ViewLayout.Views.Count + documentationLayout.ScheduleDefinitions.Count);
                    foreach (var element in documentationLayout.SelectedElements)
                    {
                        var dummystring = scopeBoxes.FirstOrDefault(s => s.Value.Equals(element.Name));
                        if (!string.IsNullOrEmpty(dummystring.Value))
                        {
                            // The key of the matching scope box entry is what gets passed as the
                            // source.
                            m_viewInfoList.AddRange(CreateViewsforElement(dummystring.Key, documentationLayout));
                        }
                    }
                    break;
            }

            // Holds the entries from every source in creation order, including reused views and
            // legends.
            return m_viewInfoList;
        }

        //--------------------------------------------------
        //Method to create views

        /// <summary>
        /// CreateViewsforElement
        /// </summary>
        /// <param name="source"></param>
        /// <param name="documentationLayout"></param>
        /// <returns></returns>
        public Dictionary<ViewDataforSheet, SheetItemStatus> CreateViewsforElement(object source, DocumentationLayout documentationLayout)
        {
            // Views and schedules made or matched for this one source, each with the status
            // decided here or in CreateSchedule.
            var createdViews = new Dictionary<ViewDataforSheet, SheetItemStatus>();

            // The rotation queue is per source: the loop after the transaction rotates only views
            // queued during this call.
            _itemsToRotate = new Dictionary<int, int>();

            // Only an exact string runs the parsing below. Any other value is unboxed as int, so a
            // boxed long or an ElementId throws InvalidCastException.
            bool isString = source.GetType() == typeof(string);
            int elementId;
            var elementIdString = "";
            var keyElement = string.Empty;
            if (isString)
            {
                var st = (string)source;
                if (st.Contains("|"))
                {
                    // With a '|': the main id follows the last '|', and the range lies between the
                    // last ':' (or the start if there is none) and that '|', with ';;' collapsed
                    // to ';'. Example: 'A_7:4;;5|7' gives element 7 and range '4;5'.
                    elementId = int.Parse(st.Substring(st.LastIndexOf('|') + 1));
                    elementIdString = st.Substring(st.LastIndexOf(':') + 1, st.LastIndexOf('|') - st.LastIndexOf(':') - 1).Replace(";;", ";");

                }
                else
                {
                    // Without a '|': the range is everything after the last ':', and the main
                    // element is its last ';'-separated id. Example: '12:4;5;6' gives range
                    // '4;5;6' and element 6. A range ending in ';' leaves an empty last entry,
                    // which int.Parse rejects.
                    elementIdString = st.Substring(st.LastIndexOf(':') + 1, st.Length - st.LastIndexOf(':') - 1).Replace(";;", ";");
                    elementId = int.Parse(elementIdString.Split(';').Last());
                }
                if (st.Contains(":"))
                {
                    // The key is everything before the last ':'. It is stored on each view as
                    // "DALRIVIK_Document ID" and used to find earlier views made for the same element.
                    keyElement = st.Substring(0, st.LastIndexOf(":"));
                }
                else
                {
                    // Without a ':' the whole string is the key, so a source such as '4;5;6' is
                    // stored as its own Document ID.
                    keyElement = st;
                }
            }
            else
            {
                // Integer sources use their decimal text as both range and key; for example 4711
                // gives range '4711' and key '4711'.
                elementId = (int)source;
                elementIdString = elementId.ToString();
                keyElement = elementIdString;
            }
            var element = _document.GetElement(new ElementId(elementId));

            // -1 means no phase override. Otherwise the phase is looked up by name among the
            // document's phases and applied to every view made from this source.
            int viewPhaseId = -1;
            if (documentationLayout.ViewLayout.ViewPhase != null && !string.IsNullOrEmpty(documentationLayout.ViewLayout.ViewPhase.Name))
            {
                var phase = _collectionrepository.GetViewPhases().FirstOrDefault(p => p.Value.Name.Equals(documentationLayout.ViewLayout.ViewPhase.Name));
                if (!string.IsNullOrEmpty(phase.Key))
                {
                    viewPhaseId = phase.Value.Id;
                }
            }


            //Create a bounding box for the element ; store elementid, viewid in outputelementlist
            ICollection<ElementId> elementsToUnhide = new Collection<ElementId>();

            //Takes time, only perform when existing records are available
            if (documentationLayout.ViewLayout.Views.Where(v => v.IsElementOnly).Count() > 0)
            {
                // Only element-only definitions read this list, so when there are none the empty
                // collection is kept.
                elementsToUnhide = GetElementsToUnhide(element, elementIdString);
            }

            // Orientation and bounds are computed once per source and shared by every definition
            // below. Some steps, such as Set3DSectionBox, can change its bounding box object in
            // place.
            var elementInfo = GetElementInfo(elementId, elementIdString, documentationLayout);

            var viewDataforSheetList = new List<ViewDataforSheet>();

            var createdViewsList = new List<View>();

            // One transaction per source. Each view definition runs in a subtransaction inside it,
            // so a single failing view rolls back alone. An exception that reaches the outer catch
            // rolls back every view of this source, including committed subtransactions.
            using (var t = new Transaction(_document, "CreateViews"))
            {
                try
                {
                    t.Start();
                    // The progress text is the localized 'CreatingViews' resource plus a {0}/{1}
                    // placeholder for the receiver to fill.
                    specificProgressChanged(this, new CustomEventHandlers.ProgressArgs(GalritraResourceManager.GetResourceString("CreatingViews") + " {0}/{1}", m_totalViewCount, m_currentViewCount));
                    if (!m_isDocumentationLT)
                    {
                        #region Create of Legends
                        // Legends are not created here. Existing legend views whose name matches
                        // the definition are reported as NewDocument, sized by their outline
                        // divided by their scale. They do not advance the progress counters.
                        foreach (var legendDefinition in documentationLayout.LegendDefintions)
                        {
                            var legendSelection = _collectionrepository.GetLegends().FirstOrDefault(p => p.Value.Name.Equals(legendDefinition.Legend.Name));

                            if (!string.IsNullOrEmpty(legendSelection.Key))
                            {
                                var legendView = (View)_document.GetElement(new ElementId(legendSelection.Value.Id));
                                if (legendView != null)
                                {
                                    // ViewPortId is 0 when the definition names no viewport, and
                                    // -1 when GetViewportIdByName does not find the named one.
                                    var legendlink = new ViewDataforSheet
                                    {
                                        ViewId = legendView.Id.IntegerValue,
                                        ViewCode = legendDefinition.Code,
                                        ViewName = legendView.Name,
                                        Source = source,
                                        ViewPortId = legendDefinition.ViewPort != null ? GetViewportIdByName(legendDefinition.ViewPort.Name) : 0,
                                        ViewHeight = (legendView.Outline.Max.V - legendView.Outline.Min.V) / legendView.Scale,
                                        ViewWidth = (legendView.Outline.Max.U - legendView.Outline.Min.U) / legendView.Scale
                                    };
                                    createdViews.Add(legendlink, SheetItemStatus.NewDocument);
                                }
                            }
                        }
                        #endregion

                        #region Create of Schedule
                        // 1-based index passed as the schedule name suffix, so the first schedule
                        // of a source is named '<schedule>.<template id>.1'.
                        int index = 1;
                        foreach (var scheduleDefinition in documentationLayout.ScheduleDefinitions)
                        {
                            // Counted before CreateSchedule runs, so a schedule that is skipped or
                            // fails still advances the progress.
                            m_currentViewCount++;
                            specificProgressChanged(this, new CustomEventHandlers.ProgressArgs(null, 0, m_currentViewCount));
                            createdViews.AddRange(CreateSchedule(scheduleDefinition, elementId, source, keyElement, index.ToString()));
                            index++;
                        }
                        #endregion
                    }


                    foreach (var definition in documentationLayout.ViewLayout.Views)
                    {
                        // Collects the extra section views of a cut-type definition. It is
                        // attached to this definition's result as MultipleSectionViews and
                        // restarted for the next definition.
                        viewDataforSheetList = new List<ViewDataforSheet>();

                        // Set to true when Set3DSectionBox reports that it refitted the box to an
                        // oblique facing; such a 3D view is queued for rotation once committed.
                        bool retrytocreate = false;
                        // Create a subtransaction for each duplicated view - this way I can roll back if there are problems with a single view
                        using (var st = new SubTransaction(_document))
                        {
                            try
                            {
                                // Start a subtransaction so if something is wrong with one of the views, only that one is rolled back
                                st.Start();
                                // Text form of the shared element box. It is compared later with
                                // the text stored on earlier views to decide whether the element
                                // has changed.
                                var boundingBoxText = GetBoundingBoxAsText(elementInfo.BoundingBox as BoundingBoxXYZ);
                                m_currentViewCount++;
                                // The status bar shows current/total, e.g. 4/9 for the fourth of
                                // nine steps.
                                NativeMethods.SetStatusBarText(string.Format(GalritraResourceManager.GetResourceString("CreatingViews") + " {0}/{1}", m_currentViewCount, m_totalViewCount));
                                specificProgressChanged(this, new CustomEventHandlers.ProgressArgs(null, 0, m_currentViewCount));

                                var multipleUp = false;

                                View newView = null;
                                // A view family type with the definition's name is preferred;
                                // otherwise any type of that family is used. If the family has no
                                // type at all, GetViewFamilyTypeId throws.
                                int viewFamilyTypeId = GetViewFamilyTypeId(definition.ViewFamilyInt, definition.ViewFamilyType.Name);
                                var viewFamilytype = _document.GetElement(new ElementId(viewFamilyTypeId)) as ViewFamilyType;
                                // The family type's default template, or null when it has none. It
                                // is applied after the filters below and, with LinkViewTemplate,
                                // also linked to the view.
                                var templateview = _document.GetElement(viewFamilytype.DefaultTemplateId) as View;
                                // There are three branches: an isometric 3D view; a duplicate of
                                // an existing view when the projection is Invalid and the
                                // procedure works on the current document; or a new plan, detail
                                // or section view.
                                if (definition.Projections == Projections.Twee3D)
                                {
                                    // Uses the element info's Direction, which GetElementInfo
                                    // tilted 45° away from the facing, with its Z orientation as
                                    // the up hint.
                                    var newview3D = Create3DView(element, elementInfo.Direction.GetXYZ(), elementInfo.ZOrientation.GetXYZ(), viewFamilyTypeId);
                                    newView = newview3D;
                                    ParameterRepository.SetParamValue(newView, RevitBuiltInParameter.VIEWER_MODEL_CLIP_BOX_ACTIVE, definition.AnnotationCrop);
                                    newView.Name = Helpers.GetQualifiedName(documentationLayout.ViewLayout.ViewNameSyntax, element, newView, definition.Level != null ? definition.Level.RvtObject as Level : null, definition, false);
                                    // The title on sheet is the name with every occurrence of the
                                    // view id text removed and outer dots trimmed. Example: name
                                    // 'Wall.12.4567' for view 4567 gives 'Wall.12.' and then
                                    // 'Wall.12'.
                                    ParameterRepository.SetParamValue(newView, RevitBuiltInParameter.VIEWER_TITLE, newView.Name.Replace(newView.Id.IntegerValue.ToString(), "").Trim('.'));

                                    // Schedule and revision-schedule layouts force the box to be
                                    // refitted to the facing even when that facing is
                                    // axis-aligned.
                                    retrytocreate = Set3DSectionBox((View3D)newView, elementInfo, documentationLayout.ElementType == DocumentationElementType.RevisionSchedule || documentationLayout.ElementType == DocumentationElementType.ScheduleView, element);

                                    // Looked up by display name, so it is only found where the
                                    // parameter is named 'Section Box' in the running language;
                                    // when it is not found, nothing is set.
                                    Parameter parameter = newview3D.GetParameters("Section Box").FirstOrDefault();
                                    if (parameter != null)
                                        parameter.Set(1);
                                }
                                else if ((definition.Projections == Projections.Invalid) && documentationLayout.ProcedureType == DocumentationProcedureType.NewViewOnCurrentDocument)
                                {
                                    // Revision Schedule on current document
                                    var viewToCreateDependentOff = definition.ViewToCreateDependentOff != null ? definition.ViewToCreateDependentOff.RvtObject as View : null;
                                    // A missing or non-duplicable source view leaves newView null.
                                    // The definition is then skipped below and its subtransaction
                                    // is disposed without a commit.
                                    if (viewToCreateDependentOff != null)
                                    {
                                        if (viewToCreateDependentOff.CanViewBeDuplicated(ViewDuplicateOption.WithDetailing))
                                        {
                                            var newViewId = viewToCreateDependentOff.Duplicate(ViewDuplicateOption.WithDetailing);
                                            newView = _document.GetElement(newViewId) as View;
                                            newView.Name = Helpers.GetQualifiedName(documentationLayout.ViewLayout.ViewNameSyntax, element, newView, definition.Level != null ? definition.Level.RvtObject as Level : null, definition, false);
                                            // Crop state is copied from the source view, and the
                                            // later CropBoxVisible step leaves this path alone so
                                            // the copied state stands.
                                            newView.CropBoxActive = viewToCreateDependentOff.CropBoxActive;
                                            newView.CropBoxVisible = viewToCreateDependentOff.CropBoxVisible;
                                        }
                                    }
                                }
                                else
                                {
                                    //Create View
                                    if (definition.CutType)
                                    {
                                        // Cut-type definitions make one section per gap found by
                                        // GetUpPoints. With no gaps no view is made and the
                                        // definition is skipped. The steps after this branch work
                                        // only on the last view made, which newView holds.
                                        var upPoints = GetUpPoints(null, element, documentationLayout, elementInfo);
                                        multipleUp = upPoints.Count > 1;
                                        foreach (var upPoint in upPoints)
                                        {
                                            // The gap midpoint moves the crop origin for the
                                            // projections that read it in GetOrigin; the other
                                            // projections ignore it.
                                            var bbox = GetTransformedBoundingBox(element, elementInfo, definition, upPoint);

                                            newView = CreateView(definition, elementInfo, bbox, documentationLayout.ElementType, element);
                                            newView.CropBoxActive = true;
                                            baseLess.GetParameter(newView, RevitBuiltInParameter.VIEWER_MODEL_CLIP_BOX_ACTIVE).Set(definition.AnnotationCrop ? 1 : 0);
                                            newView.Name = Helpers.GetQualifiedName(documentationLayout.ViewLayout.ViewNameSyntax, element, newView, definition.Level != null ? definition.Level.RvtObject as Level : null, definition, false);

                                            // 'Title on Sheet' is looked up by display name. If it
                                            // is absent, the Set call throws, the per-view catch
                                            // logs the error, and this definition's subtransaction
                                            // is rolled back.
                                            var viewTitle = newView.GetParameters("Title on Sheet").FirstOrDefault();
                                            viewTitle.Set(newView.Name.Replace(newView.Id.IntegerValue.ToString(), "").Trim('.'));
                                            viewDataforSheetList.Add(new ViewDataforSheet
                                            {
                                                ViewId = newView.Id.IntegerValue,
                                                Source = source,
                                                ViewCode = definition.Code,
                                                ViewName = newView.Name,
                                                ViewPortId = definition.ViewPort.Id,
                                                ElementKey = keyElement,
                                                MainElement = element,
                                                BoundingBoxText = boundingBoxText,
                                                MultipleSections = multipleUp
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // Single view: no midpoint, so the origin comes from the
                                        // box centre plus the projection offsets.
                                        var bbox = GetTransformedBoundingBox(element, elementInfo, definition, null);

                                        newView = CreateView(definition, elementInfo, bbox, documentationLayout.ElementType, element);
                                        newView.CropBoxActive = true;
                                        baseLess.GetParameter(newView, RevitBuiltInParameter.VIEWER_MODEL_CLIP_BOX_ACTIVE).Set(definition.AnnotationCrop ? 1 : 0);
                                        newView.Name = Helpers.GetQualifiedName(documentationLayout.ViewLayout.ViewNameSyntax, element, newView, definition.Level != null ? definition.Level.RvtObject as Level : null, definition, false);

                                        var viewTitle = newView.GetParameters("Title on Sheet").FirstOrDefault();
                                        viewTitle.Set(newView.Name.Replace(newView.Id.IntegerValue.ToString(), "").Trim('.'));
                                        {
                                            // A configured bottom underlay is set by id; otherwise
                                            // the underlay is cleared with InvalidElementId.
                                            if (definition.ViewUnderlayBottom != null)
                                            {
                                                ParameterRepository.SetParamValue(newView, RevitBuiltInParameter.VIEWER_UNDERLAY_ID_PARAM, definition.ViewUnderlayBottom.Id);
                                            }
                                            else
                                            {
                                                ParameterRepository.SetParamValue(newView, RevitBuiltInParameter.VIEWER_UNDERLAY_ID_PARAM, ElementId.InvalidElementId);
                                            }
                                        }

                                    }
                                }

                                // Continue leaves the using block. Disposing a started
                                // subtransaction that was never committed rolls it back, and no
                                // result entry is made for this definition.
                                if (newView == null)
                                {
                                    continue;
                                }

                                // Element-only views hide every hideable element of the document,
                                // then unhide the element, its level, its members, the related ids
                                // and the configured categories. Hiding must come first; unhiding
                                // first would be undone by the hide.
                                if (definition.IsElementOnly)
                                {
                                    HideElements(newView, GetAllElements(newView, true));

                                    StorageHelper.FillVisibleData(newView, string.Format("{0}!{1}", element.Id.IntegerValue.ToString(), "".Replace("_" + GetElementName(int.Parse(element.Id.IntegerValue.ToString())), "")));
                                    
                                    UnhideElements(newView, elementsToUnhide);
                                }

                                // For scope-box layouts the scope box itself becomes the view's
                                // volume of interest; an id of -1 is skipped.
                                if (documentationLayout.ElementType == DocumentationElementType.RevisionSchedule || documentationLayout.ElementType == DocumentationElementType.ScheduleView)
                                {
                                    if (elementId != ElementId.InvalidElementId.IntegerValue)
                                    {
                                        ParameterRepository.SetParamValue(newView, RevitBuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP, new ElementId(elementId));
                                    }
                                }

                                // Set CropBox and Far Clip Offset
                                if (definition.Projections != Projections.Twee3D)
                                {
                                    // Crop visibility comes from the definition, except for
                                    // duplicated views, which keep the source view's setting. 3D
                                    // views are left as created.
                                    if (!(definition.Projections == Projections.Invalid && documentationLayout.ProcedureType == DocumentationProcedureType.NewViewOnCurrentDocument))
                                    {
                                        newView.CropBoxVisible = definition.CropBoxVisible;
                                    }
                                }
                                // Far clip is given in millimetres and is applied only when it is
                                // positive and the view is not 3D. A FarClip of 0 leaves the
                                // view's own far clip offset unchanged.
                                if ((definition.FarClip > 0) && (definition.Projections != Projections.Twee3D))
                                {
                                    ParameterRepository.SetParamValue(newView, RevitBuiltInParameter.VIEWER_BOUND_OFFSET_FAR, definition.FarClip / ScheduleRepository.FEET_TO_MM);
                                }

                                // Each layout filter goes through FilterforView, which builds or
                                // reuses a parameter filter from the element's value. The
                                // definition's template supplies the filters to copy.
                                foreach (var filterDef in documentationLayout.ViewLayout.ViewFilter)
                                {
                                    View viewTmplt = null;
                                    if (definition.ViewTemplate.RvtObject != null)
                                    {
                                        viewTmplt = definition.ViewTemplate.RvtObject as View;
                                    }
                                    FilterforView(newView, element, viewTmplt, filterDef);
                                }

                                //Set view Phase
                                if (viewPhaseId != -1)
                                {
                                    ParameterRepository.SetParamValue(newView, RevitBuiltInParameter.VIEW_PHASE, new ElementId(viewPhaseId));
                                }
                                // Template parameters are applied after the phase and the filters,
                                // so the template can overwrite values set above.
                                if (templateview != null)
                                    newView.ApplyViewTemplateParameters(templateview);

                                //Set Parameters
                                //Check of new view name doesn't exist yet in the database to avoid double created views when copy/pasting
                                boundingBoxText = GetBoundingBoxAsText(elementInfo.BoundingBox as BoundingBoxXYZ);
                                // These parameters are what GetExistingViewsForDefinition,
                                // GetDocumentationViews and GetViewsWithStatus search on. A new
                                // view starts as 'Up to date' and not updated by the user.
                                ParameterRepository.SetParamValue(newView, "DALRIVIK_Document ID", keyElement);
                                ParameterRepository.SetParamValue(newView, "DALRIVIK_Documentation code", definition.Code);
                                ParameterRepository.SetParamValue(newView, "DALRIVIK_Document Bounding Box", boundingBoxText);
                                ParameterRepository.SetParamValue(newView, "DALRIVIK_Document status", "Up to date");
                                ParameterRepository.SetParamValue(newView, "DALRIVIK_Documentation updated by user", false);
                                // With LinkViewTemplate the view stays bound to the family type's
                                // default template; otherwise any template is removed.
                                if (definition.LinkViewTemplate)
                                {
                                    ParameterRepository.SetParamValue(newView, RevitBuiltInParameter.VIEW_TEMPLATE, viewFamilytype.DefaultTemplateId);
                                }
                                else
                                {
                                    ParameterRepository.SetParamValue(newView, RevitBuiltInParameter.VIEW_TEMPLATE, ElementId.InvalidElementId);
                                }

                                // Earlier views with the same documentation code and Document ID,
                                // excluding this new view.
                                var existingViews = GetExistingViewsForDefinition(newView, definition.Code, keyElement);
                                var retry = false;
                                var status = SheetItemStatus.UpToDate;
                                if (existingViews.Count > 0)
                                {
                                    // Check if view bounding boxes are equal
                                    foreach (var view in existingViews)
                                    {
                                        // Names are compared with each view's '.<id>' suffix
                                        // removed. Example: 'Wall.A.4567' (id 4567) and
                                        // 'Wall.A.8901' (id 8901) both reduce to 'Wall.A' and
                                        // match.
                                        if (view.Name.Replace("." + view.Id.IntegerValue.ToString(), "").Equals(newView.Name.Replace("." + newView.Id.IntegerValue.ToString(), "")))
                                        {
                                            var existingViewBBox = ParameterRepository.GetParameterValue(view, "DALRIVIK_Document Bounding Box") as string;
                                            var existingStatus = ParameterRepository.GetParameterValue(view, "DALRIVIK_Document status") as string;
                                            // Unchanged geometry: the earlier view is kept. The
                                            // status is ToBeDeleted when that view is marked
                                            // 'Obsolete' (exact case), otherwise
                                            // UpToDateElsewhere. The first match ends the search.
                                            if (boundingBoxText.Equals(existingViewBBox))
                                            {
                                                retry = true;
                                                newView = view;
                                                if (existingStatus.Equals("Obsolete"))
                                                {
                                                    status = SheetItemStatus.ToBeDeleted;
                                                    break;
                                                }
                                                else
                                                {
                                                    status = SheetItemStatus.UpToDateElsewhere;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // Changed geometry: the earlier view is also kept,
                                                // with status ToBeDeleted if it is obsolete and
                                                // DocumentHasUpdated otherwise. Its stored box text
                                                // is written only when its status reads 'Up to date'
                                                // in any letter case.
                                                retry = true;
                                                newView = view;

                                                // One item that gets changed
                                                if (existingStatus.Equals("Up to date", StringComparison.OrdinalIgnoreCase))
                                                {
                                                    ParameterRepository.SetParamValue(newView, "DALRIVIK_Document Bounding Box", boundingBoxText);
                                                }
                                                if (existingStatus.Equals("Obsolete"))
                                                {
                                                    status = SheetItemStatus.ToBeDeleted;
                                                    break;
                                                }
                                                else
                                                {
                                                    status = SheetItemStatus.DocumentHasUpdated;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // A new view is kept only when no earlier view matched. It is then
                                // queued for rotation if CreateView computed a turned plan crop or
                                // Set3DSectionBox refitted an oblique 3D box.
                                if (!retry)
                                {
                                    st.Commit();

                                    if (_planItemsToRotate.Count > 0)
                                    {
                                        _itemsToRotate.Add(newView.Id.IntegerValue, -1);
                                        _planItemsToRotate.Clear();
                                    }

                                    if (retrytocreate)
                                    {
                                        _itemsToRotate.Add(newView.Id.IntegerValue, -1);
                                    }
                                }
                                else
                                {
                                    // Reuse: the new view is rolled back. newView already points
                                    // at the earlier view, so the result reports that view's id
                                    // and name.
                                    st.RollBack();
                                }
                                // Every definition that gets this far adds one entry, whether its
                                // view is new or reused.
                                createdViews.Add(new ViewDataforSheet { ViewId = newView.Id.IntegerValue, Source = source, ViewCode = definition.Code, ViewName = newView.Name, ViewPortId = definition.ViewPort.Id, ElementKey = keyElement, MainElement = element, BoundingBoxText = boundingBoxText, MultipleSections = multipleUp, MultipleSectionViews = viewDataforSheetList }, status);
                                createdViewsList.Add(newView);
                            }
                            catch (Exception ex)
                            {
                                // Errors from one definition are logged and that view is rolled
                                // back; the loop continues with the next definition.
                                LogItems.Add(new LogItem
                                {
                                    LogType = ELogType.Error,
                                    Description = ex.Message,
                                    Exception = ex
                                });

                                // Rolls back only if the subtransaction is still started; an
                                // exception thrown after Commit or RollBack leaves nothing to
                                // undo.
                                if (st.GetStatus() == TransactionStatus.Started)
                                    st.RollBack();
                            }
                        }
                    }

                // Committing the outer transaction makes the kept views permanent before any
                // rotation runs.
                t.Commit();
                }
                catch (Exception ex)
                {
                    LogItems.Add(new LogItem
                    {
                        LogType = ELogType.Error,
                        Description = ex.Message,
                        Exception = ex
                    });
                    // Any failure outside the per-view handling, such as in the legend or schedule
                    // passes, undoes all work done for this source.
                    t.RollBack();
                }
            }

            //Rotate elements
            foreach (var item in _itemsToRotate)
            {
                // Keys of -1 are skipped; real entries are view ids.
                if (!item.Key.Equals(-1))
                {
                    var rotatedView = _document.GetElement(new ElementId(item.Key)) as View;
                    var box3d = rotatedView as View3D;
                    int cropBoxId = -1;
                    // 3D views rotate their section box element and other views their crop box
                    // element. Both elements are found by temporarily changing what the view
                    // displays.
                    if (box3d == null)
                    {
                        cropBoxId = GetCropBoxFromView(_document, rotatedView).IntegerValue;
                    }
                    else
                    {
                        cropBoxId = GetSectionboxFromView3D(_document, box3d).IntegerValue;
                    }
                    // Each rotation runs in its own transaction after the main one has committed.
                    // GetCropBoxFromView starts a transaction group, and a transaction group
                    // cannot open while a transaction is running.
                    using (var t = new Transaction(_document, "RotateElements"))
                    {
                        t.Start();
                        // The rotation angle comes from this source's facing orientation, which
                        // every queued view shares.
                        RotateElement(elementInfo, cropBoxId, item.Key);
                        t.Commit();
                    }
                }
            }

            // Errors raised inside the transaction are reported through LogItems rather than
            // thrown to the caller.
            return createdViews;
        }

        /// <summary>
        /// Get the element infoformation from the given element ID
        /// </summary>
        /// <param name="elementId"></param>
        /// <param name="range"></param>
        /// <param name="layout"></param>
        /// <returns></returns>
        private ElementInfoforView GetElementInfo(int elementId, string range, DocumentationLayout layout)
        {
            // Builds the orientation frame and bounds for one source: bounding box, facing, hand
            // and Z orientation, flip flags, and a view direction tilted 45° for 3D views.
            // ElementType is stored so later geometry steps know the layout.
            var elementinfo = new ElementInfoforView();

            var element = _document.GetElement(new ElementId(elementId));
            Transform transform = null;
            BoundingBoxXYZ boundingbox = null;

            // Sheets get a fixed box from (-500, -500, -50) to (500, 500, 150) feet, facing +Y
            // with hand -X, instead of element geometry.
            if (layout.ElementType == DocumentationElementType.Sheets || layout.ElementType == DocumentationElementType.SheetsAndGroupedSheets)
            {
                boundingbox = new BoundingBoxXYZ
                {
                    Min = new XYZ(-500, -500, -50),
                    Max = new XYZ(500, 500, 150),
                    Enabled = true
                };
                elementinfo.FacingOrientation = new XYZInfo(0, 1, 0);
                elementinfo.HandOrientation = new XYZInfo(-1, 0, 0);
            }
            else
            {
                // Scope boxes give an oriented box; every other element gives the axis-aligned
                // union of the boxes of its range ids.
                boundingbox = GetBoundingBox(element, range, layout.ViewLayout);

                #region Facing Orientation
                var facingorientation = GetFacingOrientation(element, boundingbox);
                elementinfo.FacingOrientation = facingorientation.GetXYZInfo();
                // Correction is -1 for the Windows category and 1 otherwise, so window facings are
                // reversed. Example: a window facing (0, 1, 0) becomes (0, -1, 0).
                elementinfo.Correction = GetCorrection(element, elementinfo);
                var facingOrientationx = elementinfo.FacingOrientation.X * (elementinfo.Correction == 0 ? 1 : elementinfo.Correction);
                var facingOrientationy = elementinfo.FacingOrientation.Y * (elementinfo.Correction == 0 ? 1 : elementinfo.Correction);
                var facingOrientationz = elementinfo.FacingOrientation.Z * (elementinfo.Correction == 0 ? 1 : elementinfo.Correction);
                elementinfo.FacingOrientation = new XYZInfo(facingOrientationx, facingOrientationy, facingOrientationz);
                #endregion

                #region Z Order
                // This branch builds Z as facing × hand. When that result points straight down,
                // both Z and hand are negated so that Z points up.
                if (element is FamilyInstance && elementinfo.Correction == 0)
                {
                    var handOrientation = ((FamilyInstance)element).HandOrientation.Multiply(elementinfo.Correction == 0 ? 1 : elementinfo.Correction);
                    var zorientation = facingorientation.CrossProduct(handOrientation).Normalize();
                    if (zorientation.Z.Equals(-1)) //reversed perfectly
                    {
                        zorientation = zorientation.Negate();
                        handOrientation = handOrientation.Negate();
                    }
                    elementinfo.HandOrientation = handOrientation.GetXYZInfo();
                    elementinfo.ZOrientation = zorientation.GetXYZInfo();
                }
                else
                {
                    // Otherwise Z comes from GetZOrder, and hand is the facing turned 90° about
                    // that Z.
                    elementinfo.ZOrientation = GetZOrder(elementinfo.FacingOrientation.GetXYZ()).GetXYZInfo();
                    elementinfo.HandOrientation = GetHandOrientation(element, boundingbox, elementinfo).GetXYZInfo();
                }
                #endregion
            }

            elementinfo.BoundingBox = boundingbox;

            {
                // Flip and mirror flags are recorded only for family instances; other elements
                // keep the defaults.
                var testelement = element as FamilyInstance;
                if (testelement != null)
                {
                    elementinfo.Flipped = testelement.FacingFlipped;
                    elementinfo.Mirrored = testelement.Mirrored;
                }
            }
            #region Direction & Orientation
            // Fraction of π for the turn about Z: -0.25 (−45°) normally and +0.25 (+45°) for
            // scope-box layouts.
            var modelDirRadians = -0.25;
            if (layout.ElementType == DocumentationElementType.RevisionSchedule || layout.ElementType == DocumentationElementType.ScheduleView)
                modelDirRadians = 0.25;


            // For located elements, Direction is the facing turned first by 45° about the hand
            // axis and then by ∓45° about Z; the 3D view uses it as its forward vector. Z
            // orientation is turned by the same transform. Transform keeps only the Z rotation.
            if (element.Location != null)
            {
                var modelTransform1 = Transform.CreateRotation(elementinfo.ZOrientation.GetXYZ(), modelDirRadians * Math.PI);
                var modelTransform2 = Transform.CreateRotation(elementinfo.HandOrientation.GetXYZ(), Math.PI * 0.25);
                transform = modelTransform1.Multiply(modelTransform2);

                elementinfo.Direction = transform.OfVector(elementinfo.FacingOrientation.GetXYZ()).GetXYZInfo();
                elementinfo.ZOrientation = transform.OfVector(elementinfo.ZOrientation.GetXYZ()).GetXYZInfo();
                elementinfo.Transform = modelTransform1;
            }
            else
            {
                // Elements without a Location look straight along the facing, and their Z
                // orientation is left as computed.
                elementinfo.Direction = elementinfo.FacingOrientation.GetXYZ().GetXYZInfo();
            }
            #endregion


            elementinfo.ElementType = layout.ElementType;
            return elementinfo;
        }

        /// <summary>
        /// Get the Z ax of the given element
        /// </summary>
        /// <param name="facingOrientation"></param>
        /// <returns></returns>
        private XYZ GetZOrder(XYZ facingOrientation)
        {
            // Horizontal facings, whose Z rounds to 0 at six decimals, give +Z; vertical facings
            // give +X.
            if (Math.Round(facingOrientation.Z, 6) == 0)
            {
                return XYZ.BasisZ;
            }

            if (Math.Round(facingOrientation.X, 6) == 0 && Math.Round(facingOrientation.Y, 6) == 0)
            {
                return XYZ.BasisX;
            }

            // Tilted facings: p is the horizontal length, β the elevation, α its complement and γ
            // the bearing from +Y. Example: facing (0, 0.6, 0.8) gives p 0.6, P 1, β ≈ 53.13°, α ≈
            // 36.87° and γ 0, so the result is (0, 0.8, 0.6).
            var p = Math.Sqrt(Math.Pow(facingOrientation.X, 2) + Math.Pow(facingOrientation.Y, 2));
            var P = Math.Sqrt(Math.Pow(p, 2) + Math.Pow(facingOrientation.Z, 2));

            var β = Math.Atan(facingOrientation.Z / p);
            var α = Math.PI / 2 - β;
            // When Y is zero the division gives ±infinity and Atan returns ±π/2, so the result
            // lies along ±X with the sign of X.
            var γ = Math.Atan(facingOrientation.X / facingOrientation.Y);

            var p1 = Math.Cos(α) * P;
            var f = Math.Sin(γ) * p1;
            var h = Math.Cos(γ) * p1;
            var zHeight = Math.Sin(α) * P;

            return new XYZ(f, h, zHeight);
        }

        /// <summary>
        /// Compares the category's display name with 'Windows'. Other languages and a null category
        /// give 1.
        /// </summary>
        private int GetCorrection(Element element, ElementInfoforView elementInfo)
        {
            int correction = 1;
            if (element.Category != null && element.Category.Name == "Windows")
            {
                correction = -1;
            }
            return correction;
        }

        /// <summary>
        /// Get the element name from the given elementid
        /// </summary>
        /// <param name="elementId"></param>
        /// <returns></returns>
        public string GetElementName(int elementId)
        {
            // Unknown ids give an empty string rather than null.
            var element = _document.GetElement(new ElementId(elementId));
            if (element == null)
            {
                return "";
            }

            return element.Name;
        }

        /// <summary>
        /// GetAllElements
        /// </summary>
        /// <param name="view"></param>
        /// <param name="all"></param>
        /// <returns></returns>
        public List<ElementId> GetAllElements(View view, bool all)
        {
            // Ids of every non-type element in the whole document that has a category, can be
            // hidden in the view and is not the view itself. HideElements depends on the
            // CanBeHidden check, because hiding an element that cannot be hidden throws.
            var elementids = new List<ElementId>();
            var categoriesToExclude = new List<string>();
            // With all true nothing is excluded; otherwise the names in _categories are skipped.
            if (!all)
            {
                foreach (var category in _categories.Split(';'))
                {
                    categoriesToExclude.Add(category);
                }
            }
            using (var col = new FilteredElementCollector(view.Document))
            {
                var elements = col.WhereElementIsNotElementType().ToElements();
                foreach (var item in elements)
                {
                    if (item.CanBeHidden(view) && item.Id != view.Id && item.Category != null)
                    {
                        if (!categoriesToExclude.Contains(item.Category.Name))
                        {
                            elementids.Add(item.Id);
                        }
                    }
                }

                return elementids;
            }
        }

        /// <summary>
        /// Turns the facing +90° about the Z orientation. Example: facing (0, 1, 0) with Z (0, 0,
        /// 1) gives (-1, 0, 0), the same hand the sheet case uses.
        /// </summary>
        private XYZ GetHandOrientation(Element element, BoundingBoxXYZ boundingbox, ElementInfoforView elementInfo)
        {
            var modelTransform1 = Transform.CreateRotation(elementInfo.ZOrientation.GetXYZ(), Math.PI * 0.5);
            return modelTransform1.OfVector(elementInfo.FacingOrientation.GetXYZ());
        }

        /// <summary>
        /// Axis-aligned facings swap to the other axis: +X gives +Y and +Y gives +X. Otherwise γ =
        /// atan(X/Y), and the result works out to (Y²/X, Y, 0). Example: facing (0.6, 0.8, 0) gives
        /// γ ≈ 36.87° and about (1.067, 0.8, 0).
        /// </summary>
        private XYZ GetHandOrientation(XYZ facingOrientation)
        {
            if (facingOrientation.IsAlmostEqualTo(XYZ.BasisX))
            {
                return XYZ.BasisY;
            }

            if (facingOrientation.IsAlmostEqualTo(XYZ.BasisY))
            {
                return XYZ.BasisX;
            }

            var γ = Math.Atan(facingOrientation.X / facingOrientation.Y);
            return new XYZ(Math.Tan(Math.PI / 2 - γ) * facingOrientation.Y, facingOrientation.Y, 0);
        }

        /// <summary>
        /// Facing by element kind. Family instances use their own facing. Then, by category id:
        /// floors face +Y, walls the reverse of their orientation, assemblies the reverse of their
        /// transform's Y, parts their source element's facing, and one further category its box
        /// transform's Z. Everything else is derived from geometry. The element's Category must not
        /// be null.
        /// </summary>
        private XYZ GetFacingOrientation(Element element, BoundingBoxXYZ boundingbox)
        {
            var opt = new Options();
            var facingOrientation = new XYZ(0d, 1d, 0d);

            var category = element.Category.Id.IntegerValue;
            var testelement = element as FamilyInstance;

            if (testelement != null)
            {
                facingOrientation = testelement.FacingOrientation;
                return facingOrientation.Normalize();
            }
            switch (category)
            {
                case -2000032: //Floors
                    return facingOrientation.Normalize();
                case -2000011: //Walls
                    var wall = element as Wall;
                    if (wall == null)
                    {
                        return facingOrientation.Normalize();
                    }
                    facingOrientation = wall.Orientation.Negate();
                    return facingOrientation.Normalize();
                case -2006000:
                    return boundingbox.Transform.BasisZ.Normalize();
                case -2000267: //Assemblies
                    return (element as AssemblyInstance).GetTransform().BasisY.Negate();
                case -2000269: //Parts
                    // Parts are followed to their source until the category name is no longer
                    // 'Parts', and that element's facing is used.
                    Element anElement = element;
                    do
                    {
                        anElement = _collectionrepository.GetPartElement(anElement);
                    }
                    while (anElement.Category.Name == "Parts");
                    facingOrientation = GetFacingOrientation(anElement, boundingbox);
                    return facingOrientation.Normalize();

                default:
                    // Only the first geometry object decides. An instance gives its transform's Y
                    // and a non-solid gives +Y. For a solid, the first edge that is not a vertical
                    // line decides: a line gives its direction, an arc its X direction, and
                    // anything else +Y. Assemblies without geometry use their transform's Y.
                    var geoElement = element.get_Geometry(opt);
                    if (geoElement == null)
                    {
                        var aElement = element as AssemblyInstance;
                        if (aElement != null)
                        {
                            return aElement.GetTransform().BasisY.Normalize();
                        }
                    }
                    else
                    {
                        var geometryObjects = GetGeometryObjects(geoElement);
                        foreach (var g in geometryObjects)
                        {
                            var gs = g as GeometryInstance;
                            if (gs != null)
                            {
                                return gs.Transform.BasisY.Normalize();
                            }
                            var solid = g as Solid;
                            if (null == solid)
                            {
                                return XYZ.BasisY;
                            }

                            try
                            {
                                foreach (Edge edge in solid.Edges)
                                {
                                    if (null == edge)
                                    {
                                        return XYZ.BasisY;
                                    }

                                    var line = edge.AsCurve() as Line;
                                    if (null == line)
                                    {
                                        Autodesk.Revit.DB.Arc arc = edge.AsCurve() as Autodesk.Revit.DB.Arc;
                                        if (null == arc)
                                        {
                                            return XYZ.BasisY.Normalize();
                                        }
                                        facingOrientation = arc.XDirection.Normalize();
                                        return facingOrientation;
                                    }

                                    // As this line is not vertical, it is what we are
                                    // looking for
                                    if (Math.Round(line.Direction.Z, 6) == 0)
                                    {
                                        facingOrientation = line.Direction.Normalize();
                                        return facingOrientation;
                                    }
                                }
                                // A solid with only vertical line edges, or one whose edges raise
                                // an ArgumentException, falls back to +Y.
                                return XYZ.BasisY.Normalize();
                            }
                            catch (Autodesk.Revit.Exceptions.ArgumentException)
                            {
                                return XYZ.BasisY.Normalize();
                            }
                        }
                    }

                    var fInstance = element as FamilyInstance;
                    if ((fInstance != null) && (fInstance.Host != null))
                    {
                        return GetFacingOrientation(fInstance.Host, boundingbox);
                    }
                    return XYZ.BasisY.Normalize();
            }
        }

        /// <summary>
        /// Collects the geometry objects in order. The enumerator is stepped by hand; an empty
        /// geometry element gives an empty list.
        /// </summary>
        private List<GeometryObject> GetGeometryObjects(GeometryElement geomElement)
        {
            var objects = new List<GeometryObject>();
            var geoobjectenum = geomElement.GetEnumerator();
            geoobjectenum.Reset();
            if (!geoobjectenum.MoveNext())
                return objects;
            do
            {
                objects.Add(geoobjectenum.Current);
                // The loop ends once Current reads null after MoveNext has moved past the last
                // object.
                geoobjectenum.MoveNext();
            }
            while (geoobjectenum.Current != null);
            return objects;
        }

        /// <summary>
        /// GetBoundingBoxAsText
        /// </summary>
        /// <param name="boundingBox"></param>
        /// <returns></returns>
        public string GetBoundingBoxAsText(BoundingBoxXYZ boundingBox)
        {
            // Six coordinates, Min then Max, each rounded to 8 decimals and joined with ';', e.g.
            // '0;-1.5;0;2;3.25;10'. ToString uses the current culture, so text written under one
            // decimal separator does not equal text written under another when statuses are
            // compared.
            return new List<string> {
                    Math.Round(boundingBox.Min.X, 8).ToString(),
                    Math.Round(boundingBox.Min.Y,8).ToString(),
                    Math.Round(boundingBox.Min.Z,8).ToString(),
                    Math.Round(boundingBox.Max.X,8).ToString(),
                    Math.Round(boundingBox.Max.Y,8).ToString(),
                    Math.Round(boundingBox.Max.Z,8).ToString()
                }.Aggregate((s1, s2) => s1 + ";" + s2);
        }

        /// <summary>
        /// Scope boxes, matched by category name in any letter case, give their own oriented box;
        /// all other elements give the union of the boxes of the range ids.
        /// </summary>
        private BoundingBoxXYZ GetBoundingBox(Element element, string range, ViewLayout layout)
        {
            BoundingBoxXYZ boundingbox = null;
            if (element.Category != null && element.Category.Name.Equals("Scope Boxes", StringComparison.InvariantCultureIgnoreCase))
            {
                boundingbox = GetScopeBoxBoundingBox(element);
            }
            else
            {
                boundingbox = GetMaxBoundings(range);
            }

            return boundingbox;
        }

        /// <summary>
        /// Get the combined boundingbox of the provided elements
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public BoundingBoxXYZ GetMaxBoundings(string range)
        {
            // Union of the model bounding boxes of the ';'-separated ids. Unknown ids and elements
            // without a box are skipped, and an empty range gives a zero-size box at the origin.
            // Example: boxes (0,0,0)-(2,1,3) and (1,-1,0)-(4,1,1) give (0,-1,0)-(4,1,3).
            var x1 = 0.0;
            var y1 = 0.0;
            var z1 = 0.0;
            var x2 = 0.0;
            var y2 = 0.0;
            var z2 = 0.0;
            // Each entry must be an integer; a non-numeric entry throws FormatException.
            foreach (var item in range.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
            {
                var el = _document.GetElement(new ElementId(int.Parse(item)));
                if (el != null)
                {
                    var bb = el.get_BoundingBox(null);
                    if (bb != null)
                    {
                        // The running box counts as empty while Min equals Max on every axis, so
                        // the first real box replaces it. A point-sized box also lets the next box
                        // replace it.
                        if (x1 == x2 && y1 == y2 && z1 == z2)
                        {
                            x1 = bb.Min.X;
                            y1 = bb.Min.Y;
                            z1 = bb.Min.Z;
                            x2 = bb.Max.X;
                            y2 = bb.Max.Y;
                            z2 = bb.Max.Z;
                        }
                        else
                        {
                            if (bb.Min.X < x1)
                            {
                                x1 = bb.Min.X;
                            }

                            if (bb.Min.Y < y1)
                            {
                                y1 = bb.Min.Y;
                            }

                            if (bb.Min.Z < z1)
                            {
                                z1 = bb.Min.Z;
                            }

                            if (bb.Max.X > x2)
                            {
                                x2 = bb.Max.X;
                            }

                            if (bb.Max.Y > y2)
                            {
                                y2 = bb.Max.Y;
                            }

                            if (bb.Max.Z > z2)
                            {
                                z2 = bb.Max.Z;
                            }
                        }
                    }
                }
            }

            return new BoundingBoxXYZ
            {
                Enabled = true,
                Max = new XYZ(x2, y2, z2),
                Min = new XYZ(x1, y1, z1)
            };
        }

        /// <summary>
        /// Oriented box of a scope box built from its 12 edge lines. The first line's start is the
        /// corner and its direction is the X axis; the next two lines that touch that corner give Y
        /// and Z. Min and Max are taken unchanged from the scope box's model bounding box.
        /// </summary>
        private BoundingBoxXYZ GetScopeBoxBoundingBox(Element scopeBox)
        {
            var boundingbox = scopeBox.get_BoundingBox(null);
            Options opt = scopeBox.Document.Application.Create.NewGeometryOptions();
            GeometryElement e = scopeBox.get_Geometry(opt);

            // Any other edge count throws. This runs before the per-source transaction's try
            // block, so the exception leaves CreateViewsforElement.
            int n = e.Count();
            if (12 != n)
            {
                throw new Exception("Expected exactly 12 lines in scope box geometry");
            }

            XYZ p = null, x = null, y = null, z = null;
            foreach (GeometryObject gobj in e)
            {
                // Every geometry object is assumed to be a Line.
                Line line = gobj as Line;
                XYZ p0 = line.GetEndPoint(0);
                XYZ p1 = line.GetEndPoint(1);
                XYZ d = p1 - p0;

                if (null == p)
                {
                    // first point found: direction vector becomes 
                    // x axis

                    p = p0;
                    x = d;
                }
                else if (p0.IsAlmostEqualTo(p)
                  || p1.IsAlmostEqualTo(p))
                {
                    // When the shared corner is the line's end, the direction is reversed so that
                    // every axis points away from the corner.
                    if (p1.IsAlmostEqualTo(p)) //Swap
                    {
                        d = d.Negate();
                    }
                    if (null == y)
                    {
                        y = d;
                    }
                    else
                    {
                        // second vector in plane defines y axis;
                        // z is the cross product of x and y

                        z = d;
                        // Y and Z are swapped when X, Y, Z are not right-handed. Example: X
                        // (1,0,0), Y (0,0,1) and Z (0,1,0) give X×Y·Z = -1, so Y becomes (0,1,0)
                        // and Z becomes (0,0,1).
                        if (0 >= x.CrossProduct(y).DotProduct(z))
                        {
                            var swap = z; //Swap Y and Z because we need a right handed coordinate system
                            z = y;
                            y = swap;
                        }
                        break;
                    }
                }
            }

            var transform = Transform.Identity;
            transform.Origin = p;
            transform.BasisX = x.Normalize();
            transform.BasisY = y.Normalize();
            transform.BasisZ = z.Normalize();
            return new BoundingBoxXYZ { Transform = transform, Min = boundingbox.Min, Max = boundingbox.Max };
        }

        /// <summary>
        /// Sets a 3D view's section box to the element box padded by the margins. For a facing that
        /// is not along ±X or ±Y, or for scope-box layouts, the box is first refitted by
        /// CalculateBoundingBox at the facing's angle. Returns whether that refit happened, which
        /// queues the view for rotation.
        /// </summary>
        private bool Set3DSectionBox(View3D view3D, ElementInfoforView elementInfo, bool isScope, Element element)
        {
            var found = false;
            // This is the element info's own box object. When no refit happens, the padding below
            // is applied to it in place, so later definitions of the same source see the padded
            // box.
            var oBBoxTr = elementInfo.BoundingBox as BoundingBoxXYZ;
            var foP = elementInfo.FacingOrientation.GetXYZ();
            var hanP = elementInfo.HandOrientation.GetXYZ();
            if ((!foP.IsAlmostEqualTo(XYZ.BasisY)
                && !foP.IsAlmostEqualTo(-XYZ.BasisY))
                || isScope)
            {
                if ((!foP.IsAlmostEqualTo(XYZ.BasisX)
                    && (!foP.IsAlmostEqualTo(XYZ.BasisX.Negate())))
                    || isScope)
                {
                    // Mostly-X facings with a vertical part take their angle from the hand vector;
                    // all others use asin(-X) of the facing. Example: facing (0.6, 0.8, 0) gives
                    // |asin(-0.6)| ≈ 0.6435 rad (36.87°).
                    if (Math.Abs(foP.Y) < Math.Abs(foP.X) && !Math.Round(foP.Z, 6).Equals(0))
                    {
                        oBBoxTr = CalculateBoundingBox((BoundingBoxXYZ)elementInfo.BoundingBox, Math.Abs(Math.Atan(-(hanP.Y / hanP.X))), false, element);
                    }
                    else
                    {
                        oBBoxTr = CalculateBoundingBox((BoundingBoxXYZ)elementInfo.BoundingBox, Math.Abs(Math.Asin(-foP.X)), false, element);
                    }
                    found = true;
                }
            }
            // Pads X and Y by the side margin, and Z by the bottom and top margins, before the box
            // is set.
            oBBoxTr.Min = new XYZ(oBBoxTr.Min.X - m_bbXY, oBBoxTr.Min.Y - m_bbXY, oBBoxTr.Min.Z - m_bbZD);
            oBBoxTr.Max = new XYZ(oBBoxTr.Max.X + m_bbXY, oBBoxTr.Max.Y + m_bbXY, oBBoxTr.Max.Z + m_bbZU);

            view3D.SetSectionBox(oBBoxTr);
            return found;
        }


        /// <summary>
        /// Get the transformed boundingbox for the given info
        /// </summary>
        /// <param name="element"></param>
        /// <param name="elementInfo"></param>
        /// <param name="definition"></param>
        /// <param name="midPoint"></param>
        /// <returns></returns>
        private BoundingBoxXYZ GetTransformedBoundingBox(Element element, ElementInfoforView elementInfo, ViewDefinition definition, XYZ midPoint)
        {
            // Builds the crop box for a plan, section or detail view. Width, depth and height are
            // measured in the facing's frame, padded, swapped to suit the projection, centred on
            // the point from GetOrigin and oriented by GetDirections.
            var boundbox = elementInfo.BoundingBox as BoundingBoxXYZ;
            var foP = elementInfo.FacingOrientation.GetXYZ();
            var hanP = elementInfo.HandOrientation.GetXYZ();

            var oW = 0.0;
            var oD = 0.0;
            var oH = 0.0;

            var dict = GetDirectionAngles(foP);
            dict.TryGetValue("DirXY", out double dirXY);
            dict.TryGetValue("DirXZ", out double dirXZ);
            dict.TryGetValue("DirYZ", out double dirYZ);

            // A facing along Y uses the X extent as width and the Y extent as depth; a facing
            // along X swaps them; any other bearing first refits the box with
            // CalculateBoundingBox. A vertical facing, with X and Y both zero, takes the first
            // branch.
            if (Math.Round(foP.X, 6) == 0)
            {
                oW = boundbox.Max.X - boundbox.Min.X;
                oD = boundbox.Max.Y - boundbox.Min.Y;
            }
            else if (Math.Round(foP.Y, 6) == 0)
            {
                oW = boundbox.Max.Y - boundbox.Min.Y;
                oD = boundbox.Max.X - boundbox.Min.X;
            }
            else
            {
                double deg = 0;
                // Angle between the facing's bearing and the Y axis. Example: (0.6, 0.8, 0) gives
                // π/2 - atan2(0.8, 0.6) ≈ 0.6435 rad; (-0.6, 0.8, 0) gives atan2(0.8, -0.6) - π/2
                // ≈ 0.6435 rad as well.
                if(foP.X * foP.Y >= 0)
                {
                    deg = Math.PI / 2.0 - Math.Atan2(foP.Y, foP.X);
                }
                else
                {
                    deg = Math.Atan2(foP.Y, foP.X) - Math.PI / 2.0;
                }
                var bbbxyz = CalculateBoundingBox(boundbox, deg, false, element);
                oW = bbbxyz.Max.X - bbbxyz.Min.X;
                oD = bbbxyz.Max.Y - bbbxyz.Min.Y;
            }

            // The side margin is added on both sides of the width and of the depth.
            oW += m_bbXY * 2;
            oD += m_bbXY * 2;
            // For tilted facings the Z extent is divided by the horizontal length dirXY. Example:
            // facing (0, 0.6, 0.8) and a 3 ft tall box give 3 / 0.6 = 5 ft, before the top and
            // bottom margins are added.
            oH = (boundbox.Max.Z - boundbox.Min.Z) * (((foP.Z < -0.0001 || foP.Z > 0.0001) && (Math.Round(foP.X, 6) != 0 || Math.Round(foP.Y, 6) != 0)) ? 1/dirXY : 1);

            oH += m_bbZD;
            oH += m_bbZU;

            Projections projection = definition.Projections;

            // A level forces Plan and also writes Plan back into the definition object, so every
            // later use of this definition, here and in CreateViewsforElement, sees Plan.
            if (definition.Level != null)
            {
                projection = Projections.Plan;
                definition.Projections = Projections.Plan;
            }

            // Swaps width, height and depth onto the projection's own axes; see
            // GetProjectionDimensions.
            var projectionDimensions = GetProjectionDimensions(projection, foP, oW, oH, oD);
            projectionDimensions.TryGetValue("oW", out oW);
            projectionDimensions.TryGetValue("oH", out oH);
            projectionDimensions.TryGetValue("oD", out oD);

            double BoundingBoxDepthOffset = 0.25; //Minimal needed else marks will be a line in the middle
            var cropMax = new XYZ();
            var cropMin = new XYZ();
            oD = Math.Abs(oD);

            // The box is centred on its transform origin, with half extents plus 0.25 ft. Example:
            // width 4, height 3 and depth 2 give Max (2.25, 1.75, 1.25) and Min its negative.
            cropMax = new XYZ(oW / 2 + BoundingBoxDepthOffset, oH / 2 + BoundingBoxDepthOffset, oD / 2 + BoundingBoxDepthOffset);
            cropMin = new XYZ(-(oW / 2 + BoundingBoxDepthOffset), -(oH / 2 + BoundingBoxDepthOffset), -(oD / 2 + BoundingBoxDepthOffset));

            BoundingBoxXYZ cropBox = new BoundingBoxXYZ();
            cropBox.Enabled = true;
            cropBox.Max = cropMax;
            cropBox.Min = cropMin;

            var objectTT = Transform.Identity;
            // GetOrigin raises the centre by the top margin minus the bottom margin and the next
            // line lowers it by the same amount. The two cancel wherever the origin's Z comes from
            // the box centre, but not where a midpoint supplies Z.
            objectTT.Origin = GetOrigin(projection, foP, oW, oH, oD, dirXY, dirXZ, dirYZ,
                boundbox, elementInfo, midPoint);

            objectTT.Origin = new XYZ(objectTT.Origin.X, objectTT.Origin.Y, objectTT.Origin.Z + (m_bbZD - m_bbZU));

            // Axes for the projection come from GetDirections and are normalized into the
            // transform.
            var dics = GetDirections(projection, foP, dirXY);
            dics.TryGetValue("oDirX", out XYZ oDirX);
            dics.TryGetValue("oDirY", out XYZ oDirY);
            dics.TryGetValue("oDirZ", out XYZ oDirZ);

            objectTT.BasisX = oDirX.Normalize();
            objectTT.BasisY = oDirY.Normalize();
            objectTT.BasisZ = oDirZ.Normalize();

            // An Invalid projection returns the box with no transform set and no per-axis enabled
            // flags. When the hand has a vertical part, the transform is replaced by
            // GetTransform's frame, which is the identity for non-family-instances. Abs then makes
            // Min at most Max on every axis.
            if (definition.Projections != Projections.Invalid)
            {
                var transform = objectTT;
                if (Math.Round(hanP.Z, 6) != 0)
                {
                    GetTransformToZ(projection, objectTT.Origin, hanP, oDirZ);
                    transform = GetTransform(element, objectTT.Origin, projection);
                }
                cropBox.Transform = transform;
                cropBox.set_MinEnabled(0, true);
                cropBox.set_MinEnabled(1, true);
                cropBox.set_MinEnabled(2, true);
                cropBox.set_MaxEnabled(0, true);
                cropBox.set_MaxEnabled(1, true);
                cropBox.set_MaxEnabled(2, true);
                cropBox = Abs(cropBox);
            }
            return cropBox;
        }

        /// <summary>
        /// dirXY is the facing's horizontal length. In the general tilted case, (dirXZ, dirYZ,
        /// dirXY) is the unit up vector in the facing's vertical plane. Example: facing (0.48,
        /// 0.64, 0.6) gives dirXY 0.8, dirXZ -0.36 and dirYZ -0.48; its dot product with the facing
        /// is 0.
        /// </summary>
        private Dictionary<string, double> GetDirectionAngles(XYZ fo)
        {
            var dirXY = Math.Sqrt(Math.Pow(fo.X, 2) + Math.Pow(fo.Y, 2));
            var dirXZ = Math.Abs(fo.X);
            var dirYZ = Math.Abs(fo.Y);


            // Horizontal facings (|Z| < 0.0001) give dirXZ and dirYZ equal to |Z|, about zero. The
            // band here is 0.0001 while some callers round to six decimals, so Z values between
            // the two tolerances are classed differently.
            if (fo.Z > -0.0001 && fo.Z < 0.0001)
            {
                dirXZ = Math.Abs(fo.Z);
                dirYZ = Math.Abs(fo.Z);
            }
            else
            {
                // Tilted facings with X or Y near zero get fixed components instead of the general
                // formula.
                if (fo.X > -0.0001 && fo.X < 0.0001)
                {
                    dirXZ = 0;
                    dirYZ = Math.Abs(fo.Z);
                }
                else
                {
                    if (fo.Y > -0.0001 && fo.Y < 0.0001)
                    {
                        dirXZ = -Math.Abs(fo.Z);
                        dirYZ = 0;
                    }
                    else
                    {
                        dirXZ = -(fo.Z * (fo.X / dirXY));
                        dirYZ = -(fo.Z * (fo.Y / dirXY));
                    }
                }

            }
            return new Dictionary<string, double>
            {
                { "DirXY", dirXY},
                { "DirXZ", dirXZ},
                { "DirYZ", dirYZ},
            };
        }

        /// <summary>
        /// Crop-box origin for a projection. It starts at the box centre raised by the top margin
        /// minus the bottom margin. Plan and top-like projections shift it half the padded depth
        /// along the up vector, side projections shift it sideways, and front and back projections
        /// leave it at the centre. Unlisted projections return (0, 0, 0).
        /// </summary>
        private XYZ GetOrigin(Projections projection, XYZ fo, double oW, double oH, double oD, double dirXY, double dirXZ, double dirYZ, BoundingBoxXYZ oBBox, ElementInfoforView elementInfo, XYZ midPoint)
        {
            double BoundingBoxDepthOffset = 0.25; //Minimal needed else marks will be a line in the middle
            oD = Math.Abs(oD);

            var objectT = 0.5 * (oBBox.Max + oBBox.Min);
            objectT = new XYZ(objectT.X, objectT.Y, objectT.Z + (m_bbZU - m_bbZD));

            double orgX = 0;
            double orgY = 0;
            double orgZ = 0;

            switch (projection)
            {
                case Projections.Front:
                case Projections.Back:
                case Projections.Left:
                case Projections.Right:
                case Projections.Bottom:
                case Projections.Top:
                    orgX = objectT.X;
                    orgY = objectT.Y;
                    orgZ = objectT.Z;
                    break;
                // Moves up by half of (depth + 0.5 ft) along (dirXZ, dirYZ, dirXY), with 1 used
                // for Z when the facing is horizontal; a midpoint replaces the centre's Z.
                // Example: a horizontal facing and depth 2 give +1.25 ft in Z.
                case Projections.FrontRightUp:
                    if (midPoint == null)
                    {
                        orgX = objectT.X + (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * dirXZ));
                        orgY = objectT.Y + (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * dirYZ));
                        orgZ = objectT.Z + (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * ((fo.Z < -0.0001 || fo.Z > 0.0001) ? dirXY : 1)));
                    }
                    else
                    {
                        orgX = objectT.X + (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * dirXZ));
                        orgY = objectT.Y + (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * dirYZ));
                        orgZ = midPoint.Z + (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * ((fo.Z < -0.0001 || fo.Z > 0.0001) ? dirXY : 1)));
                    }

                    break;
                // Mirror of the previous case: the origin moves down by the same amount, so a
                // plan's box sits below the centre.
                case Projections.Plan:
                    if (midPoint == null)
                    {
                        orgX = objectT.X - (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * dirXZ));
                        orgY = objectT.Y - (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * dirYZ));
                        orgZ = objectT.Z - (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * ((fo.Z < -0.0001 || fo.Z > 0.0001) ? dirXY : 1)));
                    }
                    else
                    {
                        orgX = objectT.X - (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * dirXZ));
                        orgY = objectT.Y - (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * dirYZ));
                        orgZ = midPoint.Z - (0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * ((fo.Z < -0.0001 || fo.Z > 0.0001) ? dirXY : 1)));
                    }
                    break;
                // Shifts along the facing by half of (depth + 0.5 ft), forward here and backward
                // for FrontRightDown; Z stays at the centre.
                case Projections.FrontLeftUp:
                    orgX = objectT.X + (0.5 * ((oD + (2 * BoundingBoxDepthOffset))) * fo.X);
                    orgY = objectT.Y + (0.5 * ((oD + (2 * BoundingBoxDepthOffset))) * fo.Y);
                    orgZ = objectT.Z;
                    break;
                case Projections.FrontRightDown:
                    orgX = objectT.X - (0.5 * ((oD + (2 * BoundingBoxDepthOffset))) * fo.X);
                    orgY = objectT.Y - (0.5 * ((oD + (2 * BoundingBoxDepthOffset))) * fo.Y);
                    orgZ = objectT.Z;
                    break;

                // Shifts along (-Y, X)/dirXY, to the left of the facing seen from above, by half
                // of (depth + 0.5). Example: facing (0, 1, 0) and depth 2 move X by -1.25. With a
                // midpoint, a ±X or ±Y facing takes only the coordinate across the facing from it;
                // other facings take both.
                case Projections.LeftBackUp:
                    if (midPoint == null)
                    {
                        if (!dirXY.Equals(0))
                        {
                            orgX = objectT.X - 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.Y / dirXY));
                            orgY = objectT.Y + 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.X / dirXY));
                        }
                        else
                        {
                            orgX = objectT.X - 0.5 * ((oD + (2 * BoundingBoxDepthOffset)));
                            orgY = objectT.Y + 0.5 * ((oD + (2 * BoundingBoxDepthOffset)));
                        }

                        orgZ = objectT.Z;
                    }
                    else
                    {
                        if (fo.IsAlmostEqualTo(XYZ.BasisY) || fo.IsAlmostEqualTo(-XYZ.BasisY))
                        {
                            orgX = midPoint.X - 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.Y / dirXY));
                            orgY = objectT.Y + 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.X / dirXY));
                        }
                        if (fo.IsAlmostEqualTo(XYZ.BasisX) || fo.IsAlmostEqualTo(-XYZ.BasisX))
                        {
                            orgX = objectT.X - 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.Y / dirXY));
                            orgY = midPoint.Y + 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.X / dirXY));
                        }

                        if (!fo.IsAlmostEqualTo(-XYZ.BasisX) && !fo.IsAlmostEqualTo(XYZ.BasisX) && !fo.IsAlmostEqualTo(-XYZ.BasisY) && !fo.IsAlmostEqualTo(XYZ.BasisY))
                        {
                            orgX = midPoint.X - 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.Y / dirXY));
                            orgY = midPoint.Y + 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.X / dirXY));
                        }
                        orgZ = objectT.Z;
                    }
                    break;
                // Same as LeftBackUp with the shift reversed, to the right of the facing.
                case Projections.RightFrontUp:
                    {
                        if (midPoint == null)
                        {
                            if (!dirXY.Equals(0))
                            {
                                orgX = objectT.X + 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.Y / dirXY));
                                orgY = objectT.Y - 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.X / dirXY));
                            }
                            else
                            {
                                orgX = objectT.X + (0.5 * ((oD + (2 * BoundingBoxDepthOffset))));
                                orgY = objectT.Y - (0.5 * ((oD + (2 * BoundingBoxDepthOffset))));
                            }


                            orgZ = objectT.Z;
                        }
                        else
                        {
                            if (fo.IsAlmostEqualTo(XYZ.BasisY) || fo.IsAlmostEqualTo(-XYZ.BasisY))
                            {
                                orgX = midPoint.X + 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.Y / dirXY));
                                orgY = objectT.Y - 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.X / dirXY));
                            }
                            if (fo.IsAlmostEqualTo(XYZ.BasisX) || fo.IsAlmostEqualTo(-XYZ.BasisX))
                            {
                                orgX = objectT.X + 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.Y / dirXY));
                                orgY = midPoint.Y - 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.X / dirXY));
                            }
                            if (!fo.IsAlmostEqualTo(-XYZ.BasisX) && !fo.IsAlmostEqualTo(XYZ.BasisX) && !fo.IsAlmostEqualTo(-XYZ.BasisY) && !fo.IsAlmostEqualTo(XYZ.BasisY))
                            {
                                orgX = midPoint.X + 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.Y / dirXY));
                                orgY = midPoint.Y - 0.5 * ((oD + (2 * BoundingBoxDepthOffset)) * (fo.X / dirXY));
                            }
                            orgZ = objectT.Z;
                        }
                        break;
                    }
                default:
                    break;
            }
            return new XYZ(orgX, orgY, orgZ);
        }

        /// <summary>
        /// Returns the X, Y and Z basis vectors for the crop transform; projections grouped in one
        /// case share axes. Horizontal facings use the facing and world Z directly. Tilted facings
        /// special-case X or Y near zero and otherwise use the in-plane up vector. Unlisted
        /// projections return zero vectors.
        /// </summary>
        private Dictionary<string, XYZ> GetDirections(Projections projection, XYZ fo, double dirXY)
        {
            XYZ oDirX = new XYZ();
            XYZ oDirY = new XYZ();
            XYZ oDirZ = new XYZ();

            switch (projection)
            {
                // Looking back at the element: facing (0, 1, 0) gives X (1, 0, 0), Y (0, 0, 1) and
                // Z (0, -1, 0), and X × Y equals Z. This case rounds to six decimals; the others
                // use a 0.0001 band.
                case Projections.Back:
                case Projections.FrontRightDown:
                    if (Math.Round(fo.Z, 6) == 0)
                    {
                        oDirX = new XYZ(fo.Y, -fo.X, 0);
                        oDirY = new XYZ(0, 0, 1);
                        oDirZ = new XYZ(-fo.X, -fo.Y, 0);
                    }
                    else
                    {
                        if (Math.Round(fo.X, 6) == 0)
                        {
                            oDirX = new XYZ(-1, 0, 0);
                            oDirY = new XYZ(0, fo.Z, -fo.Y);
                            oDirZ = new XYZ(0, -fo.Y, -fo.Z);
                        }
                        else
                        {
                            if (Math.Round(fo.Y, 6) == 0)
                            {
                                oDirX = new XYZ(0, -1, 0);
                                oDirY = new XYZ(-fo.Z, 0, fo.X);
                                oDirZ = new XYZ(-fo.X, 0, -fo.Z);
                            }
                            else
                            {
                                oDirX = new XYZ(fo.Y / dirXY, -(fo.X / dirXY), 0);
                                oDirY = new XYZ(-(fo.Z * (fo.X / dirXY)), -(fo.Z * (fo.Y / dirXY)), dirXY);
                                oDirZ = new XYZ(-fo.X, -fo.Y, -fo.Z);
                            }
                        }
                    }
                    break;
                // Front: facing (0, 1, 0) gives X (-1, 0, 0), Y (0, 0, 1) and Z (0, 1, 0).
                case Projections.Front:
                case Projections.FrontLeftUp:
                    if (fo.Z > -0.0001 && fo.Z < 0.0001)
                    {
                        oDirX = new XYZ(-fo.Y, fo.X, 0);
                        oDirY = new XYZ(0, 0, 1);
                        oDirZ = new XYZ(fo.X, fo.Y, 0);
                    }
                    else
                    {
                        if (fo.X > -0.0001 && fo.X < 0.0001)
                        {
                            oDirX = new XYZ(1, 0, 0);
                            oDirY = new XYZ(0, fo.Z, -fo.Y);
                            oDirZ = new XYZ(0, fo.Y, fo.Z);
                        }
                        else
                        {
                            if (fo.Y > -0.0001 && fo.Y < 0.0001)
                            {
                                oDirX = new XYZ(0, 1, 0);
                                oDirY = new XYZ(-fo.Z, 0, fo.X);
                                oDirZ = new XYZ(fo.X, 0, fo.Z);
                            }
                            else
                            {
                                oDirX = new XYZ(-(fo.Y / dirXY), fo.X / dirXY, 0);
                                oDirY = new XYZ(-(fo.Z * (fo.X / dirXY)), -(fo.Z * (fo.Y / dirXY)), dirXY);
                                oDirZ = new XYZ(fo.X, fo.Y, fo.Z);
                            }
                        }
                    }
                    break;

                // Plan and Bottom look down: facing (0, 1, 0) gives X (1, 0, 0), Y (0, -1, 0) and
                // Z (0, 0, -1).
                case Projections.Plan:
                case Projections.Bottom:

                    if (fo.Z > -0.0001 && fo.Z < 0.0001)
                    {
                        oDirX = new XYZ(fo.Y, -fo.X, 0);
                        oDirY = new XYZ(-fo.X, -fo.Y, 0);
                        oDirZ = new XYZ(0, 0, -1);
                    }
                    else
                    {
                        if (fo.X > -0.0001 && fo.X < 0.0001)
                        {
                            oDirX = new XYZ(-1, 0, 0);
                            oDirY = new XYZ(0, -fo.Y, -fo.Z);
                            oDirZ = new XYZ(0, -fo.Z, fo.Y);
                        }
                        else
                        {
                            if (fo.Y > -0.0001 && fo.Y < 0.0001)
                            {
                                oDirX = new XYZ(0, 1, 0);
                                oDirY = new XYZ(fo.X, 0, fo.Z);
                                oDirZ = new XYZ(fo.Z, 0, -fo.X);
                            }
                            else
                            {
                                oDirX = new XYZ(fo.Y / dirXY, -(fo.X / dirXY), 0);
                                oDirY = new XYZ(-fo.X, -fo.Y, -fo.Z);
                                oDirZ = new XYZ((fo.Z * (fo.X / dirXY)), (fo.Z * (fo.Y / dirXY)), -dirXY);
                            }
                        }
                    }
                    break;

                // FrontRightUp and Top look up: facing (0, 1, 0) gives X (1, 0, 0), Y (0, 1, 0)
                // and Z (0, 0, 1).
                case Projections.FrontRightUp:
                case Projections.Top:
                    if (fo.Z > -0.0001 && fo.Z < 0.0001)
                    {
                        oDirX = new XYZ(fo.Y, -fo.X, 0);
                        oDirY = new XYZ(fo.X, fo.Y, 0);
                        oDirZ = new XYZ(0, 0, 1);
                    }
                    else
                    {
                        if (fo.X > -0.0001 && fo.X < 0.0001)
                        {
                            oDirX = new XYZ(-1, 0, 0);
                            oDirY = new XYZ(0, fo.Y, fo.Z);
                            oDirZ = new XYZ(0, fo.Z, -fo.Y);
                        }
                        else
                        {
                            if (fo.Y > -0.0001 && fo.Y < 0.0001)
                            {
                                oDirX = new XYZ(0, 1, 0);
                                oDirY = new XYZ(-fo.X, 0, -fo.Z);
                                oDirZ = new XYZ(-fo.Z, 0, fo.X);
                            }
                            else
                            {
                                oDirX = new XYZ(-(fo.Y / dirXY), fo.X / dirXY, 0);
                                oDirY = new XYZ(-fo.X, -fo.Y, -fo.Z);
                                oDirZ = new XYZ(-(fo.Z * (fo.X / dirXY)), -(fo.Z * (fo.Y / dirXY)), dirXY);
                            }
                        }
                    }
                    break;

                // Facing (0, 1, 0) gives X (0, -1, 0), Y (0, 0, 1) and Z (-1, 0, 0).
                case Projections.Right:
                case Projections.LeftBackUp:
                    if (fo.Z > -0.0001 && fo.Z < 0.0001)
                    {
                        oDirX = new XYZ(-fo.X, -fo.Y, 0);
                        oDirY = new XYZ(0, 0, 1);
                        oDirZ = new XYZ(-fo.Y, fo.X, 0);
                    }
                    else
                    {
                        if (fo.X > -0.0001 && fo.X < 0.0001)
                        {
                            oDirX = new XYZ(0, fo.Z, -fo.Y);
                            oDirY = new XYZ(0, fo.Y, fo.Z);
                            oDirZ = new XYZ(1, 0, 0);
                        }
                        else
                        {
                            if (fo.Y > -0.0001 && fo.Y < 0.0001)
                            {
                                oDirX = new XYZ(-fo.Z, 0, fo.X);
                                oDirY = new XYZ(fo.X, 0, fo.Z);
                                oDirZ = new XYZ(0, 1, 0);
                            }
                            else
                            {
                                oDirX = new XYZ(-(fo.Z * (fo.X / dirXY)), -(fo.Z * (fo.Y / dirXY)), dirXY);
                                oDirY = new XYZ(fo.X, fo.Y, fo.Z);
                                oDirZ = new XYZ(-(fo.Y / dirXY), fo.X / dirXY, 0);
                            }
                        }
                    }
                    break;
                // Facing (0, 1, 0) gives X (0, 1, 0), Y (0, 0, 1) and Z (1, 0, 0).
                case Projections.Left:
                case Projections.RightFrontUp:
                    if (fo.Z > -0.0001 && fo.Z < 0.0001)
                    {
                        oDirX = new XYZ(fo.X, fo.Y, 0);
                        oDirY = new XYZ(0, 0, 1);
                        oDirZ = new XYZ(fo.Y, -fo.X, 0);
                    }
                    else
                    {
                        if (fo.X > -0.0001 && fo.X < 0.0001)
                        {
                            oDirX = new XYZ(0, -fo.Z, fo.Y);
                            oDirY = new XYZ(0, fo.Y, fo.Z);
                            oDirZ = new XYZ(-1, 0, 0);
                        }
                        else
                        {
                            if (fo.Y > -0.0001 && fo.Y < 0.0001)
                            {
                                oDirX = new XYZ(fo.Z, 0, -fo.X);
                                oDirY = new XYZ(fo.X, 0, fo.Z);
                                oDirZ = new XYZ(0, -1, 0);
                            }
                            else
                            {
                                oDirX = new XYZ((fo.Z * (fo.X / dirXY)), (fo.Z * (fo.Y / dirXY)), -dirXY);
                                oDirY = new XYZ(fo.X, fo.Y, fo.Z);
                                oDirZ = new XYZ(fo.Y / dirXY, -(fo.X / dirXY), 0);
                            }
                        }
                    }
                    break;
            }

            return new Dictionary<string, XYZ>
            {
                { "oDirX", oDirX},
                { "oDirY", oDirY},
                { "oDirZ", oDirZ},
            };
        }

        /// <summary>
        /// Reassigns the measured width, height and depth to the view's axes. Example for Plan: W
        /// 4, H 3 and D 2 become W 4, H 2 and D 1.5, so the plan's depth is half the element
        /// height. Unlisted projections, such as Front and Back, keep their values.
        /// </summary>
        private Dictionary<string, double> GetProjectionDimensions(Projections projection, XYZ fo, double oW, double oH, double oD)
        {
            double tempW = 0;
            double tempH = 0;
            double tempD = 0;
            switch (projection)
            {
                case Projections.Bottom:
                case Projections.Top:
                    tempD = oD;
                    tempH = oH;
                    oD = tempH;
                    oH = tempD;
                    break;
                case Projections.Plan:
                case Projections.FrontRightUp:
                    tempD = oD;
                    tempH = oH;
                    oD = tempH / 2;
                    oH = tempD;
                    break;
                // Left and Right: horizontal facings swap width and depth; tilted facings rotate
                // all three (W←H, D←W, H←D).
                case Projections.Left:
                case Projections.Right:
                    if (fo.Z > -0.0001 && fo.Z < 0.0001)
                    {
                        tempW = oW;
                        tempD = oD;
                        oW = tempD;
                        oD = tempW;
                    }
                    else
                    {
                        tempW = oW;
                        tempH = oH;
                        tempD = oD;
                        oW = tempH;
                        oD = tempW;
                        oH = tempD;
                    }
                    break;
                // LeftBackUp and RightFrontUp follow the side case, but for horizontal facings the
                // new depth is halved.
                case Projections.LeftBackUp:
                case Projections.RightFrontUp:
                    if (fo.Z > -0.0001 && fo.Z < 0.0001)
                    {
                        tempW = oW;
                        tempD = oD;
                        oW = tempD;
                        oD = tempW / 2;
                    }
                    else
                    {
                        tempW = oW;
                        tempH = oH;
                        tempD = oD;
                        oW = tempH;
                        oD = tempW;
                        oH = tempD;
                    }
                    break;

                // Depth is halved for these two projections.
                case Projections.FrontLeftUp:
                case Projections.FrontRightDown:
                    oD = oD / 2;
                    break;
            }

            return new Dictionary<string, double>
            {
                { "oW", oW},
                { "oH", oH},
                { "oD", oD},
            };
        }

        /// <summary>
        /// Orders each axis so that Min ≤ Max; the box passed in is changed and returned.
        /// </summary>
        private BoundingBoxXYZ Abs(BoundingBoxXYZ src)
        {
            var v1X = src.Min.X;
            var v2X = src.Max.X;
            var v1Y = src.Min.Y;
            var v2Y = src.Max.Y;
            var v1Z = src.Min.Z;
            var v2Z = src.Max.Z;


            var min = new XYZ(Math.Min(v1X, v2X), Math.Min(v1Y, v2Y), Math.Min(v1Z, v2Z));
            var max = new XYZ(Math.Max(v1X, v2X), Math.Max(v1Y, v2Y), Math.Max(v1Z, v2Z));
            src.Min = min;
            src.Max = max;

            return src;
        }

        /// <summary>
        /// CalculateBoundingBox
        /// </summary>
        /// <param name="box"></param>
        /// <param name="radians"></param>
        /// <param name="setBox"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private BoundingBoxXYZ CalculateBoundingBox(BoundingBoxXYZ box, double radians, bool setBox = true, Element element = null)
        {
            // Axis-aligned footprint of the box turned by an angle, centred on the original centre
            // with Z unchanged. NaN returns the input box itself. With setBox true the input is
            // overwritten; otherwise a new box is returned.
            if (double.IsNaN(radians))
            {
                return box;
            }

            var newBox = (setBox) ? box : new BoundingBoxXYZ();
            var objectT = 0.5 * (box.Max + box.Min);

            // The angle is brought into [0, π/2]: negative values are raised by quarter turns
            // until positive, and values above π/2 are lowered. Examples: -0.3 becomes ≈ 1.2708,
            // and 2.0 becomes ≈ 0.4292.
            if (radians < 0)
            {
                do
                {
                    radians += Math.PI / 2;
                } while (radians <= 0);
            }

            if (radians > (Math.PI / 2))
            {
                do
                {
                    radians -= Math.PI / 2;
                }
                while (radians > (Math.PI / 2));
            }

            var y = box.Max.Y - box.Min.Y;
            var x = box.Max.X - box.Min.X;
            double horizontal = 0.0;
            var width = box.Max.X - box.Min.X;
            var height = box.Max.Y - box.Min.Y;
            // intersection is the diagonal's angle from the Y axis in degrees, oppDeg is its
            // complement, and halfDiagonal is half the diagonal length.
            var intersection = (90 - (Math.Atan(height / width) * (180 / Math.PI)));
            var oppDeg = 90 - intersection;
            var deg = radians * (180 / Math.PI);
            var halfDiagonal = 0.5 * Math.Sqrt(Math.Pow(width, 2) + Math.Pow(height, 2));

            // At exactly 45°, to 10 decimals, the footprint is rebuilt from the Width parameter of
            // the element or its type plus 0.68 ft. A zero width returns the input box; no
            // element, or no Width parameter, keeps the original width and height.
            if (Math.Round(radians, 10).Equals(Math.Round((Math.PI / 4), 10)))
            {
                if (element != null) //perpendicular
                {
                    var allNames = new List<string>();
                    allNames.Add("Width");
                    allNames.Add("DALRIVIK Width");
                    Parameter parameter = null;
                    foreach (var item in allNames)
                    {
                        parameter = element.GetParameters("Width").FirstOrDefault();
                        if (parameter == null)
                        {
                            var property = _document.GetElement(element.GetTypeId());
                            if (property != null)
                            {
                                parameter = property.GetParameters("Width").FirstOrDefault();
                            }
                        }
                        if (parameter != null)
                        {
                            x = parameter.AsDouble();
                            if (x == 0)
                            {
                                return box;
                            }
                            x = x + 0.68; //Offset for view
                            horizontal = Math.Cos(deg * Math.PI / 180.0) * x;
                            y = (width - horizontal) / Math.Sin(deg * Math.PI / 180.0);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Other angles split the half diagonal by the angles to each corner. Example:
                // width 4, height 2 and 30° give x ≈ 4.93 and y ≈ -0.54. A negative extent puts
                // Min above Max; CreateView passes the result through Abs, and
                // GetTransformedBoundingBox takes Math.Abs of the depth.
                var alpha = 90 - intersection - deg;
                var beta = 90 - oppDeg - deg;
                var p1 = Math.Sin(alpha * Math.PI / 180) * halfDiagonal;
                var p2 = Math.Sin(beta * Math.PI / 180) * halfDiagonal;

                var hp1 = Math.Cos(deg * Math.PI / 180.0) * p1;
                var hp2 = Math.Cos(deg * Math.PI / 180.0) * p2;

                var vp1 = Math.Sin(deg * Math.PI / 180.0) * p2;
                var vp2 = Math.Sin(deg * Math.PI / 180.0) * p1;


                var sum = (hp1 + vp1);
                // A zero sum is replaced by 1 so that the height division below stays finite.
                if (sum.Equals(0))
                {
                    sum = 1;
                }
                var sum2 = (hp2 + vp2);

                var hoogte1 = height / sum * hp1;
                horizontal = width / sum2 * hp2;


                y = hoogte1 / Math.Cos(deg * Math.PI / 180.0);
                x = horizontal / Math.Cos(deg * Math.PI / 180.0);
            }
            newBox.Min = new XYZ(objectT.X - (x / 2), objectT.Y - (y / 2), box.Min.Z);
            newBox.Max = new XYZ(objectT.X + (x / 2), objectT.Y + (y / 2), box.Max.Z);

            return newBox;

        }

        /// <summary>
        /// Rotation by the angle between +X and the hand vector. It is the identity when that angle
        /// rounds to zero and a rotation about +X when the angle is exactly π. Otherwise it turns
        /// about an axis built from the hand vector, and both that axis and the sign of the angle
        /// depend on the projection.
        /// </summary>
        private Transform GetTransformToZ(Projections projection, XYZ origin, XYZ ho, XYZ oDirX)
        {
            Transform transform;
            var angle = XYZ.BasisX.AngleTo(ho);
            switch (projection)
            {
                case Projections.Left:
                case Projections.LeftBackUp:
                    angle = XYZ.BasisX.AngleTo(ho);
                    if (Math.Round(angle, 6) == 0)
                    {
                        transform = Transform.Identity;
                    }
                    else
                    {
                        transform = Transform.CreateRotationAtPoint(Math.PI.Equals(angle) ? XYZ.BasisX : new XYZ(ho.X, ho.Z, -(ho.Y)), -angle, XYZ.Zero);
                    }
                    break;
                case Projections.Right:
                case Projections.RightFrontUp:
                    angle = XYZ.BasisX.AngleTo(ho);
                    if (Math.Round(angle, 6) == 0)
                    {
                        transform = Transform.Identity;
                    }
                    else
                    {
                        transform = Transform.CreateRotationAtPoint(Math.PI.Equals(angle) ? XYZ.BasisX : new XYZ(ho.X, ho.Z, -(ho.Y)), angle, XYZ.Zero);
                    }
                    break;
                case Projections.Plan:
                case Projections.Bottom:
                    angle = XYZ.BasisX.AngleTo(ho);
                    if (Math.Round(angle, 6) == 0)
                    {
                        transform = Transform.Identity;
                    }
                    else
                    {
                        transform = Transform.CreateRotationAtPoint(Math.PI.Equals(angle) ? XYZ.BasisX : new XYZ(ho.Y, -(ho.X), 0), -angle, origin);
                    }
                    break;
                case Projections.FrontRightUp:
                case Projections.Top:
                    angle = XYZ.BasisX.AngleTo(ho);
                    if (Math.Round(angle, 6) == 0)
                    {
                        transform = Transform.Identity;
                    }
                    else
                    {
                        transform = Transform.CreateRotationAtPoint(Math.PI.Equals(angle) ? XYZ.BasisX : new XYZ(ho.Y, -(ho.X), 0), angle, origin);
                    }


                    break;
                case Projections.Back:
                    angle = XYZ.BasisX.AngleTo(ho);
                    if (Math.Round(angle, 6) == 0)
                    {
                        transform = Transform.Identity;
                    }
                    else
                    {
                        transform = Transform.CreateRotationAtPoint(Math.PI.Equals(angle) ? XYZ.BasisX : new XYZ(0, 0, 1), angle, origin);
                    }
                    break;
                default:
                    angle = XYZ.BasisX.AngleTo(ho);
                    if (Math.Round(angle, 6) == 0)
                    {
                        transform = Transform.Identity;
                    }
                    else
                    {
                        transform = Transform.CreateRotationAtPoint(Math.PI.Equals(angle) ? XYZ.BasisX : new XYZ(0, 0, 1), -angle, origin);
                    }

                    break;
            }
            return transform;
        }

        /// <summary>
        /// For family instances, builds a frame with X the hand and Y the facing (each reversed if
        /// flipped), Z their cross product and the given origin, then turns it by fixed quarter or
        /// half turns for the projection. Other elements get the identity, whose origin is not
        /// moved to the given point.
        /// </summary>
        private Transform GetTransform(Element element, XYZ origin, Projections projection)
        {
            Transform transform = Transform.Identity;

            if (!(element is FamilyInstance))
            {
                return transform;
            }

            var fInstance = (FamilyInstance)element;
            var handOrientation = fInstance.HandFlipped
                  ? fInstance.HandOrientation.Negate()
                  : fInstance.HandOrientation;
            var facingOrientation = fInstance.FacingFlipped
              ? fInstance.FacingOrientation.Negate()
              : fInstance.FacingOrientation;
            handOrientation = handOrientation.Normalize();
            facingOrientation = facingOrientation.Normalize();
            transform.BasisX = handOrientation;
            transform.BasisY = facingOrientation;
            transform.BasisZ = handOrientation.CrossProduct(facingOrientation);

            transform.Origin = origin;

            switch (projection)
            {

                case Projections.Front:
                case Projections.FrontRightDown:
                    {
                        transform = transform.Multiply(Transform.CreateRotationAtPoint(XYZ.BasisX, -Math.PI / 2, XYZ.Zero));
                        transform = transform.Multiply(Transform.CreateRotationAtPoint(XYZ.BasisZ, -Math.PI / 2, XYZ.Zero));
                    }
                    break;
                case Projections.Back:
                case Projections.FrontLeftUp:
                    {
                        transform = transform.Multiply(Transform.CreateRotationAtPoint(XYZ.BasisX, Math.PI / 2, XYZ.Zero));
                        transform = transform.Multiply(Transform.CreateRotationAtPoint(XYZ.BasisZ, -Math.PI / 2, XYZ.Zero));
                    }
                    break;
                case Projections.Plan:
                case Projections.Bottom:
                    {
                        transform = transform.Multiply(Transform.CreateRotationAtPoint(XYZ.BasisX, Math.PI, XYZ.Zero));
                        // Tilted facings get an extra half turn about Z after the half turn about
                        // X.
                        if (Math.Round(facingOrientation.Z, 6) != 0)
                        {
                            transform = transform.Multiply(Transform.CreateRotationAtPoint(XYZ.BasisZ, -Math.PI, XYZ.Zero));
                        }

                    }

                    break;

                case Projections.Left:
                case Projections.RightFrontUp:
                    transform = transform.Multiply(Transform.CreateRotationAtPoint(XYZ.BasisY, Math.PI / 2, XYZ.Zero));
                    break;

                case Projections.Right:
                case Projections.LeftBackUp:
                    transform = transform.Multiply(Transform.CreateRotationAtPoint(XYZ.BasisY, -Math.PI / 2, XYZ.Zero));
                    break;

                case Projections.FrontRightUp:
                case Projections.Top:
                    transform = transform.Multiply(Transform.CreateRotationAtPoint(XYZ.BasisZ, -Math.PI, XYZ.Zero));
                    break;

            }

            return transform;
        }

        //Make 3D view based on the three location points
        private View3D Create3DView(Element oElem, XYZ direction, XYZ zo, int viewFamilyTypeId)
        {
            // Prefers the 3D view family type with the given id, otherwise any 3D type; First
            // throws if the document has no 3D type.
            var viewFamilyType =
              from elem in new FilteredElementCollector(oElem.Document).OfClass(typeof(ViewFamilyType))
              let type = elem as ViewFamilyType
              where type.ViewFamily == ViewFamily.ThreeDimensional
                    && type.Id.IntegerValue.Equals(viewFamilyTypeId)
              select type;

            if (viewFamilyType.Count() == 0)
            {
                viewFamilyType =
                    from elem in new FilteredElementCollector(oElem.Document).OfClass(typeof(ViewFamilyType))
                    let type = elem as ViewFamilyType
                    where type.ViewFamily == ViewFamily.ThreeDimensional
                    select type;
            }

            // The view is created isometric and then reoriented, keeping its origin as the eye
            // position.
            var view3d = View3D.CreateIsometric(oElem.Document, viewFamilyType.First().Id);

            // ViewOrientation3D takes eye, up and forward. zo is used as up only when it is
            // perpendicular to the forward direction; otherwise an up vector is derived from it
            // with Helpers.ClosestPointTo.
            if (Helpers.IsPerpendicularTo(zo, direction))
            {
                view3d.SetOrientation(new ViewOrientation3D(view3d.Origin, zo, direction));
            }
            else
            {
                var yDir = (Helpers.ClosestPointTo(view3d.Origin + zo, view3d.Origin, direction) - view3d.Origin);
                view3d.SetOrientation(new ViewOrientation3D(view3d.Origin, yDir, direction));
            }


            return view3d;
        }

        /// <summary>
        /// Chooses how to create the view: a detail view for the Detail family, a plan on the
        /// definition's level, or a section from the crop box. Room and space plans take the
        /// element box as their crop. Plans for facings other than +Y get a refitted crop and are
        /// queued in _planItemsToRotate.
        /// </summary>
        private View CreateView(ViewDefinition definition, ElementInfoforView elementInfo, BoundingBoxXYZ boundingbox, DocumentationElementType elementType, Element element)
        {
            View newView = null;
            var foP = elementInfo.FacingOrientation.GetXYZ();
            // ViewFamilyInt is compared with ViewFamily.Detail by enum name.
            if (ViewFamily.Detail.ToString() == Enum.GetName(typeof(ViewFamily), definition.ViewFamilyInt))
            {
                newView = CreateDetailView(_document, definition.ViewFamilyType.Id, boundingbox);
            }
            else
            {
                if (definition.Level != null)
                {
                    newView = CreateViewPlan(_document, new ElementId(definition.Level.Id), new ElementId(definition.ViewFamilyType.Id));
                    // Rooms and spaces also record their location point in the element info before
                    // cropping to its box.
                    if (elementType == DocumentationElementType.Rooms
                        || elementType == DocumentationElementType.Spaces)
                    {
                        if (element.Location is LocationPoint point)
                            elementInfo.Location = point.Point.GetXYZInfo();

                        newView.CropBox = elementInfo.BoundingBox as BoundingBoxXYZ;
                    }

                    // Crop refit angle: a -Y facing uses 0, other same-sign facings use π/2 -
                    // atan2, and mixed-sign facings use atan2 - π/2. Example: (1, 0, 0) has X·Y =
                    // 0 and gives π/2.
                    if (!foP.IsAlmostEqualTo(XYZ.BasisY))
                    {
                        double deg = 0;
                        if(foP.X * foP.Y >= 0)
                        {
                            if (foP.IsAlmostEqualTo(-XYZ.BasisY))
                            {
                                deg = 0;
                            }
                            else
                            {
                                deg = Math.PI / 2.0 - Math.Atan2(foP.Y, foP.X);
                            }
                        }
                        else
                        {
                            deg = Math.Atan2(foP.Y, foP.X) - Math.PI / 2.0;
                        }

                        var bbbxyz = CalculateBoundingBox(elementInfo.BoundingBox as BoundingBoxXYZ, deg, false, element);
                        newView.CropBox = Abs(bbbxyz);
                        // The entry is read after this definition's subtransaction commits in
                        // CreateViewsforElement, which then queues the committed view for
                        // rotation.
                        _planItemsToRotate.Add(newView.Id.IntegerValue, 0);
                    }
                }
                else
                {
                    // Horizontal projections pass a null box to CreateSection; all other
                    // projections pass the computed crop box.
                    if (definition.Projections != Projections.Horizontal)
                    {
                        if (Enum.GetName(typeof(ViewFamily), definition.ViewFamilyInt) == ViewFamily.Legend.ToString())
                        {
                            newView = CreateViewSection(_document, new ElementId(definition.ViewFamilyType.Id), boundingbox);
                        }
                        else
                        {
                            newView = CreateViewSection(_document, new ElementId(definition.ViewFamilyType.Id), boundingbox);
                        }
                    }
                    else
                    {
                        newView = CreateViewSection(_document, new ElementId(definition.ViewFamilyType.Id), null);
                    }
                }
            }

            return newView;
        }

        /// <summary>
        /// Create new view
        /// </summary>
        /// <returns>New View</returns>
        public View CreateDetailView(Document document, int viewFamilyTypeId, BoundingBoxXYZ boundingBox)
        {
            // Same fallback as Create3DView: the Detail type with the given id, otherwise any
            // Detail type.
            var viewFamilyType =
              from elem in new FilteredElementCollector(document).OfClass(typeof(ViewFamilyType))
              let type = elem as ViewFamilyType
              where type.ViewFamily == ViewFamily.Detail
                    && type.Id.IntegerValue.Equals(viewFamilyTypeId)
              select type;

            if (viewFamilyType.Count() == 0)
            {
                viewFamilyType =
                    from elem in new FilteredElementCollector(document).OfClass(typeof(ViewFamilyType))
                    let type = elem as ViewFamilyType
                    where type.ViewFamily == ViewFamily.Detail
                    select type;
            }

            return ViewSection.CreateDetail(document, viewFamilyType.First().Id, boundingBox);
        }

        /// <summary>
        /// Create new View
        /// </summary>
        /// <returns></returns>
        public View CreateViewPlan(Document document, ElementId levelId, ElementId viewFamilyTypeId)
        {
            // ViewPlan.Create takes the family type before the level, the reverse of this method's
            // parameter order.
            return ViewPlan.Create(document, viewFamilyTypeId, levelId);
        }

        /// <summary>
        /// Create new View
        /// </summary>
        /// <returns></returns>
        public View CreateViewSection(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox)
        {
            return ViewSection.CreateSection(document, viewFamilyTypeId, sectionBox);
        }

        /// <summary>
        /// CreateViewSection
        /// </summary>
        /// <param name="document"></param>
        /// <param name="viewFamilyTypeId"></param>
        /// <param name="sectionBox"></param>
        /// <param name="name"></param>
        /// <returns></returns>

        public View CreateViewSection(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox, string name)
        {
            View newView = CreateViewSection(document, viewFamilyTypeId, sectionBox);
            // Setting a name that another view already uses makes Revit throw.
            newView.Name = name;
            return newView;
        }

        /// <summary>
        /// CreateSchedule
        /// </summary>
        /// <param name="definition"></param>
        /// <param name="elementId"></param>
        /// <param name="source"></param>
        /// <param name="elementKey"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public Dictionary<ViewDataforSheet, SheetItemStatus> CreateSchedule(ScheduleDefinition definition, int elementId, object source, string elementKey, string name)
        {
            // Duplicates the schedule named by the definition inside a subtransaction, optionally
            // filters it on the element's parameter value, tags it, and reuses an earlier tagged
            // schedule if one exists. Returns one entry, or none when the named schedule is not in
            // the document.
            var createdViews = new Dictionary<ViewDataforSheet, SheetItemStatus>();
            var viewDataforSheet = new ViewDataforSheet();
            var element = _document.GetElement(new ElementId(elementId));
            View newView = null;

            var schedulesRepository = new ScheduleRepository(_document, GalritraResourceManager.Language);

            int templateViewId = -1;
            SheetItemStatus status = SheetItemStatus.UpToDate;
            var viewtemplate = _collectionrepository.GetSchedules().FirstOrDefault(p => p.Value.Name.Equals(definition.Schedule.Name));
            if (!string.IsNullOrEmpty(viewtemplate.Key))
            {
                templateViewId = viewtemplate.Value.Id;
            }
            else
            {
                return createdViews;
            }

            using (SubTransaction st = new SubTransaction(_document))
            {
                try
                {
                    st.Start();
                    View viewToCreateDependentOff = _document.GetElement(new ElementId(templateViewId)) as View;
                    // Example name: schedule 'Doors' with template id 4512 and index 1 gives
                    // 'Doors.4512.1'.
                    var viewName = string.Format("{0}.{1}.{2}", definition.Schedule.Name, templateViewId, name);
                    newView = schedulesRepository.CreateSchedulesFromTemplate(viewToCreateDependentOff, viewName, definition.ColumnsWidth);

                    if (newView != null && !string.IsNullOrEmpty(definition.FilterParameterName))
                    {
                        var typeElement = element;
                        // The filter value comes from the instance parameter, otherwise from the
                        // family symbol for family instances or from the type element for other
                        // elements. An absent parameter, or one without a value, gives an empty
                        // value.
                        var parameter = ParameterRepository.GetParameter(element, definition.FilterParameterName);
                        if (parameter == null)
                        {
                            if (element is FamilyInstance)
                            {
                                typeElement = (element as FamilyInstance).Symbol;
                                parameter = ParameterRepository.GetParameter(typeElement, definition.FilterParameterName);
                            }
                            else
                            {
                                if (element.GetTypeId() != ElementId.InvalidElementId)
                                {
                                    typeElement = element.Document.GetElement(element.GetTypeId());
                                    parameter = ParameterRepository.GetParameter(typeElement, definition.FilterParameterName);
                                }
                            }
                        }
                        var paramValue = "";

                        if (parameter != null && parameter.HasValue)
                        {
                            paramValue = parameter.AsString();
                        }

                        var filterType = ScheduleFilterType.Contains.ToString();
                        var parameterType = ParameterRepository.GetParameterType(typeElement, definition.FilterParameterName);
                        // An explicit filter type on the definition wins; otherwise text
                        // parameters use Contains and every other type uses Equal.
                        if (!string.IsNullOrEmpty(definition.ScheduleFilterType))
                        {
                            filterType = definition.ScheduleFilterType;
                        }
                        else
                        {
                            filterType = parameterType == "String" ? "Contains" : "Equal";
                        }
                        schedulesRepository.SetCreateSchedulesFilter(newView, definition.FilterParameterName, filterType, paramValue, parameterType);
                    }

                    ParameterRepository.SetParamValue(newView, "DALRIVIK_Documentation code", definition.Code);
                    ParameterRepository.SetParamValue(newView, "DALRIVIK_Document ID", elementKey);

                    var retry = false;
                    // Any earlier schedule with this code and key whose name starts with
                    // '<schedule>.<template id>.' replaces the new one, with the last match
                    // winning, and the new schedule is rolled back.
                    var existingSchedules = GetExistingSchedulesForDefinition(newView, definition, elementKey);
                    foreach (var schedule in existingSchedules)
                    {
                        if (schedule.Name.StartsWith(string.Format("{0}.{1}.", definition.Schedule.Name, templateViewId)))
                        {
                            retry = true;
                            newView = schedule;
                            status = SheetItemStatus.UpToDateElsewhere;
                        }
                    }
                    if (!retry)
                    {
                        st.Commit();
                    }
                    else
                    {
                        st.RollBack();
                    }
                    viewDataforSheet.SourceType = "Schedule";
                    viewDataforSheet.Source = source;
                    viewDataforSheet.ViewId = newView.Id.IntegerValue;
                    viewDataforSheet.ViewCode = definition.Code;
                    viewDataforSheet.ViewName = newView.Name;
                    // Height is the outline height divided by the scale. Width is the sum of the
                    // numeric column widths in mm, converted to feet. Example: '20;35;x;15' sums
                    // to 70 mm because 'x' fails TryParse and is ignored; parsing follows the
                    // current culture.
                    viewDataforSheet.ViewHeight = (newView.Outline.Max.V - newView.Outline.Min.V) / newView.Scale;
                    var viewWidth = 0.0;
                    foreach (var item in definition.ColumnsWidth.Split(';'))
                    {
                        if (double.TryParse(item, out double dVal))
                        {
                            viewWidth = viewWidth + dVal;
                        }
                    }
                    viewDataforSheet.ViewWidth = viewWidth / ScheduleRepository.FEET_TO_MM;
                }
                catch (Exception ex)
                {
                    // On failure the entry is still added below, holding whatever fields and
                    // status were set before the error.
                    LogItems.Add(new LogItem
                    {
                        LogType = ELogType.Error,
                        Description = ex.Message,
                        Exception = ex
                    });

                    if (st.GetStatus() == TransactionStatus.Started)
                        st.RollBack();
                }
            }
            createdViews.Add(viewDataforSheet, status);

            return createdViews;
        }

        /// <summary>
        /// Returns a new random GUID as text.
        /// </summary>
        private string CompileName()
        {
            return Guid.NewGuid().ToString();
        }
        #region ExistingViews


        /// <summary>
        /// GetDocumentationViews
        /// </summary>
        /// <param name="documentationLayout"></param>
        /// <returns></returns>
        public List<View> GetDocumentationViews(DocumentationLayout documentationLayout)
        {
            // Collects views whose documentation code equals the layout's code or the code of any
            // of its view definitions. Views without that parameter, or with an empty value, are
            // skipped.
            var views = new List<View>();
            //Get all views
            var allviews = new FilteredElementCollector(_document).OfClass(typeof(View)).ToElements();
            foreach (var view in allviews)
            {
                var layoutCode = ParameterRepository.GetParameterValue(view, "DALRIVIK_Documentation code") as string;
                if (!string.IsNullOrEmpty(layoutCode))
                {
                    if (documentationLayout.Code.Equals(layoutCode) || documentationLayout.ViewLayout.Views.Where(item => item.Code.Equals(layoutCode)).FirstOrDefault() != null)
                    {
                        views.Add(view as View);
                    }
                }
            }

            return views;
        }
        #endregion

        //----------------------------
        //Get the Cropbox from view
        private ElementId GetCropBoxFromViewByName(Document doc, View view)
        {
            // Finds the first element visible in the view whose name equals the view's name. The
            // crop box is shown for the search and hidden again if it was hidden before. Returns
            // InvalidElementId when none is found, and needs an open transaction for its
            // subtransaction.
            var elementid = ElementId.InvalidElementId;
            using (SubTransaction st = new SubTransaction(doc))
            {
                var cropBoxVisible = true;
                if (!view.CropBoxVisible)
                {
                    cropBoxVisible = false;
                    st.Start();
                    view.CropBoxVisible = true;
                    st.Commit();
                }

                var elementidsBeforeCrop = new FilteredElementCollector(doc, view.Id);
                List<Element> elements = new List<Element>();
                foreach (var element in elementidsBeforeCrop.ToElements())
                {
                    if (element.Name.Equals(view.Name))
                    {
                        elements.Add(element);
                    }
                }
                if (elements.Count > 0)
                {
                    var elem = elements.First();
                    if (elem != null) elementid = elem.Id;
                }

                if (!cropBoxVisible)
                {
                    st.Start();
                    view.CropBoxVisible = false;
                    st.Commit();
                }
            }
            return elementid;
        }

        /// <summary>
        /// Finds the crop box element by difference: ids visible with the crop hidden are excluded
        /// from ids visible with it shown, and the first remaining element is taken. The
        /// transaction group is rolled back, which restores the view's crop visibility; it cannot
        /// run inside another transaction.
        /// </summary>
        private ElementId GetCropBoxFromView(Document doc, View view)
        {
            var elementid = ElementId.InvalidElementId;

            using (TransactionGroup tg = new TransactionGroup(doc, "GetCropBoxFromView"))
            {
                tg.Start("Temp to find crop box element");
                // add something to create something temporary
                using (Transaction t = new Transaction(doc, "Find crop"))
                {
                    t.Start();
                    view.CropBoxVisible = false;
                    t.Commit();
                    var elementidsBeforeCrop = new FilteredElementCollector(doc, view.Id);
                    var elementIdsbefore = elementidsBeforeCrop.ToElementIds();

                    t.Start();
                    view.CropBoxVisible = true;
                    t.Commit();
                    var elementsAfterCrop = new FilteredElementCollector(doc, view.Id);
                    elementsAfterCrop.Excluding((elementIdsbefore));
                    var elem = elementsAfterCrop.FirstElement();
                    if (elem != null) elementid = elem.Id;
                }

                tg.RollBack();
            }
            return elementid;

        }

        /// <summary>
        /// GetSectionboxFromView3D
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="view"></param>
        /// <returns></returns>
        private ElementId GetSectionboxFromView3D(Document doc, View3D view)
        {
            // Shows only the Section Boxes category, collects the section box elements in the
            // view, restores visibility with the second SetVisibility overload, and returns the
            // last one found. Both visibility changes are committed.
            var elementid = ElementId.InvalidElementId;

            using (var t = new Transaction(doc, "section"))
            {
                t.Start();
                var hiddenList = SetVisibility(view, "Section Boxes");
                t.Commit();
                var elementidsBeforeCrop = new FilteredElementCollector(doc, view.Id).OfCategory(BuiltInCategory.OST_SectionBox).ToElementIds();

                t.Start();
                SetVisibility(view, hiddenList, "");
                t.Commit();
                var elem = view.Document.GetElement(elementidsBeforeCrop.LastOrDefault());
                if (elem != null) elementid = elem.Id;
            }
            return elementid;

        }

        /// <summary>
        /// SetVisibility
        /// </summary>
        /// <param name="view"></param>
        /// <param name="includeCategories"></param>
        /// <returns></returns>
        public Dictionary<string, string> SetVisibility(View view, string includeCategories)
        {
            // Hides every visible, controllable category whose name is not within
            // includeCategories and shows those that are, re-enabling their model, annotation or
            // analytical group. Returns the record that the restore overload needs.
            var hiddenList = new Dictionary<string, string>();
            var viewtemplateid = new ElementId(-1);

            // With a template assigned, the template is removed first and only its id is returned,
            // tagged 'ViewTemplate', so the restore reassigns the template instead of each
            // category.
            if (view.ViewTemplateId.IntegerValue > 0)
            {
                viewtemplateid = view.ViewTemplateId;
                view.ViewTemplateId = new ElementId(-1);
                foreach (Category category in view.Document.Settings.Categories)
                {
                    // Contains is a substring test on the whole text, so a category counts as
                    // included whenever its name appears anywhere in it; for example, a category
                    // named 'Boxes' lies within 'Section Boxes'.
                    if (category.get_AllowsVisibilityControl(view) && category.get_Visible(view) && !includeCategories.Contains(category.Name))
                    {
                        category.set_Visible(view, false);
                    }
                    else if (category.get_AllowsVisibilityControl(view) && includeCategories.Contains(category.Name))
                    {
                        category.set_Visible(view, true);
                        switch (category.CategoryType)
                        {
                            case CategoryType.Model:
                                view.AreModelCategoriesHidden = false;
                                break;

                            case CategoryType.Annotation:
                                view.AreAnnotationCategoriesHidden = false;
                                break;

                            case CategoryType.AnalyticalModel:
                                view.AreAnalyticalModelCategoriesHidden = false;
                                break;
                        }
                    }
                }
                hiddenList.Add(viewtemplateid.IntegerValue.ToString(), "ViewTemplate");
            }
            else
            {
                foreach (Category category in view.Document.Settings.Categories)
                {
                    if (category.get_AllowsVisibilityControl(view) && category.get_Visible(view) && !includeCategories.Contains(category.Name))
                    {
                        category.set_Visible(view, false);
                        // Without a template, each hidden category is recorded by name with the
                        // value 'Category'.
                        hiddenList.Add(category.Name, "Category");
                    }
                    else if (category.get_AllowsVisibilityControl(view) && includeCategories.Contains(category.Name))
                    {
                        category.set_Visible(view, true);
                        switch (category.CategoryType)
                        {
                            case CategoryType.Model:
                                view.AreModelCategoriesHidden = false;
                                break;

                            case CategoryType.Annotation:
                                view.AreAnnotationCategoriesHidden = false;
                                break;

                            case CategoryType.AnalyticalModel:
                                view.AreAnalyticalModelCategoriesHidden = false;
                                break;
                        }
                    }
                }

            }

            return hiddenList;
        }

        /// <summary>
        /// SetVisibility
        /// </summary>
        /// <param name="view"></param>
        /// <param name="visibilitySettings"></param>
        /// <param name="excludeCategories"></param>
        public void SetVisibility(View view, Dictionary<string, string> visibilitySettings, string excludeCategories = "")
        {
            // A recorded template is reassigned and ends the restore; category changes made under
            // it are left to the template.
            var dummystring = (from d in visibilitySettings where d.Value.Equals("ViewTemplate", StringComparison.InvariantCultureIgnoreCase) select d.Key).FirstOrDefault();
            if (!string.IsNullOrEmpty(dummystring))
            {
                view.ViewTemplateId = new ElementId(int.Parse(dummystring));
                return;
            }

            foreach (Category category in view.Document.Settings.Categories)
            {
                // Recorded categories are shown again unless they are named in excludeCategories;
                // controllable categories named there are hidden.
                if (visibilitySettings.ContainsKey(category.Name) && !excludeCategories.Contains(category.Name))
                {
                    category.set_Visible(view, true);
                }
                else if (category.get_AllowsVisibilityControl(view) && excludeCategories.Contains(category.Name))
                {
                    category.set_Visible(view, false);
                }
            }

        }

        /// <summary>
        /// RotateElement
        /// </summary>
        /// <param name="elementInfo"></param>
        /// <param name="boxId"></param>
        /// <param name="viewId"></param>
        private void RotateElement(ElementInfoforView elementInfo, int boxId, int viewId)
        {
            // Turns the box element about a vertical axis through the centre of the view's section
            // box or crop box, by atan2(Y, X) - π/2 of the facing. Example: facing (0, 1, 0) gives
            // 0 and (1, 0, 0) gives -π/2. Needs an open transaction; failures are rolled back
            // without logging.
            using (SubTransaction st = new SubTransaction(_document))
            {
                try
                {
                    var viewToRotate = _document.GetElement(new ElementId(viewId)) as View;
                    st.Start();
                    var bbox = viewToRotate.ViewType == ViewType.ThreeD ? ((View3D)viewToRotate).GetSectionBox() : viewToRotate.CropBox;
                    var objectT = 0.5 * (bbox.Max + bbox.Min);
                    var axis = Line.CreateBound(objectT, objectT + XYZ.BasisZ);
                    var foP = elementInfo.FacingOrientation.GetXYZ();
                    var angle = Math.Atan2(foP.Y, foP.X) - Math.PI / 2.0;
                    ElementTransformUtils.RotateElement(_document, new ElementId(boxId), axis, angle);
                    st.Commit();

                }
                catch (Exception)
                {
                    st.RollBack();
                }
            }

        }

        /// <summary>
        /// Collects the ids to show in element-only views. These are the element and its level, its
        /// assembly members or nested subcomponents, and every range id with its assembly members,
        /// part sources, non-wall host and subcomponents. All elements of the categories listed in
        /// the settings file are added too.
        /// </summary>
        private ICollection<ElementId> GetElementsToUnhide(Element element, string range)
        {
            var elementinstances = new Collection<ElementId>();

            elementinstances.Add(element.Id);
            // The level is added only when LevelId names a Level element.
            if (_document.GetElement(element.LevelId) is Level)
            {
                elementinstances.Add(element.LevelId);
            }
            var familyinstance = element as FamilyInstance;


            if (element is AssemblyInstance)
            {
                foreach (var eid in _collectionrepository.GetAssemblyElements(element))
                {
                    // Member ids are added only once; the check compares integer values.
                    if (elementinstances.Where(e => e.IntegerValue == eid.IntegerValue).FirstOrDefault() == null)
                    {
                        elementinstances.Add(eid);
                    }
                }
            }

            if (familyinstance != null)
            {
                var subElementIds = _collectionrepository.GetSubElements(familyinstance).ToList();
                if (subElementIds.Count > 0)
                {
                    foreach (var subElementId in subElementIds)
                    {
                        // Adds the ids the collection repository returns for each subcomponent,
                        // not the subcomponent list itself.
                        foreach (var eid in _collectionrepository.GetSubElements(_document.GetElement(subElementId)))
                        {
                            if (elementinstances.Where(e => e.IntegerValue == eid.IntegerValue).FirstOrDefault() == null)
                            {
                                elementinstances.Add(eid);
                            }
                        }
                    }
                }

            }


            // Removes 'id;' and ';id' text for the main element from the range so it is not
            // processed again. Example: range '7;4;5' with id 7 gives '4;5'.
            range = range.Replace(element.Id.IntegerValue.ToString() + ";", "");
            range = range.Replace(";" + element.Id.IntegerValue.ToString(), "");
            foreach (var item in range.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
            {
                var el = _document.GetElement(new ElementId(int.Parse(item)));
                if (el != null)
                {
                    elementinstances.Add(el.Id);
                    var part = el as Part;


                    if (el is AssemblyInstance)
                    {
                        foreach (var eid in _collectionrepository.GetAssemblyElements(el))
                        {
                            if (elementinstances.Where(e => e.IntegerValue == eid.IntegerValue).FirstOrDefault() == null)
                            {
                                elementinstances.Add(eid);
                            }
                        }
                    }
                    // Parts add the element they were made from and, when that is itself a part,
                    // its source too, each only once.
                    if (part != null && elementinstances.Where(e => e.IntegerValue == _collectionrepository.GetPartElement(part).Id.IntegerValue).FirstOrDefault() == null)
                    {
                        elementinstances.Add(_collectionrepository.GetPartElement(part).Id);
                        var divPart = _document.GetElement(_collectionrepository.GetPartElement(part).Id) as Part;
                        if (divPart != null && elementinstances.Where(e => e.IntegerValue == _collectionrepository.GetPartElement(divPart).Id.IntegerValue).FirstOrDefault() == null)
                        {
                            elementinstances.Add(_collectionrepository.GetPartElement(divPart).Id);
                        }
                    }
                    if (_document.GetElement(element.LevelId) is Level)
                    {
                        if (elementinstances.Where(e => e.IntegerValue == element.LevelId.IntegerValue).FirstOrDefault() == null)
                        {
                            elementinstances.Add(element.LevelId);
                        }
                    }
                    familyinstance = el as FamilyInstance;
                    if (familyinstance != null)
                    {
                        var subElementIds = _collectionrepository.GetSubElements(familyinstance).ToList();
                        if (subElementIds.Count > 0)
                        {
                            foreach (var subElementId in subElementIds)
                            {
                                elementinstances.Add(subElementId);
                            }
                        }

                        // Hosts are added unless they are walls, matched by the category name
                        // 'Walls'.
                        if (familyinstance.Host != null && familyinstance.Host.Category.Name != "Walls")
                        {
                            elementinstances.Add(familyinstance.Host.Id);
                        }
                    }
                }
            }

            // Extra categories come from the settings file and are matched case-insensitively
            // against categories in use. An element is added only when its category name followed
            // by ';' occurs in the settings text, so the last name needs a trailing ';'. Example:
            // 'Grids;Levels' adds grids but not levels.
            var cat = GetCategoriestoExclude();

            var categoriestoBeAdded = cat.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var allSubCategories = GetCategories().ToList();
            using (var col = new FilteredElementCollector(element.Document))
            {
                foreach (var item in categoriestoBeAdded)
                {


                    var subCategory = allSubCategories.Where(c => c.Name.ToUpperInvariant() == item.ToUpperInvariant()).FirstOrDefault();
                    if (subCategory != null)
                    {
                        var elements = new FilteredElementCollector(element.Document).OfCategoryId(subCategory.Id).ToElements();
                        foreach (var el in elements)
                        {
                            if (elementinstances.Where(ee => ee.IntegerValue == el.Id.IntegerValue).FirstOrDefault() == null)
                            {
                                if (el.Category != null && cat.Contains(el.Category.Name + ";"))
                                {
                                    elementinstances.Add(el.Id);
                                }
                            }
                        }
                    }
                }
            }

            return elementinstances;
        }

        /// <summary>
        /// GetCategories
        /// </summary>
        /// <returns></returns>
        public Collection<Category> GetCategories()
        {
            // Distinct categories that allow bound parameters, taken from every non-type element
            // in first-seen order. The ignore list is a substring test, so any category whose name
            // appears within it, such as 'Views' or 'Sheets', is skipped.
            var ignoreCategories = "Materials;Project Information;Sheets;Views";
            Collection<Category> categories = new Collection<Category>();
            using (var col = new FilteredElementCollector(_document))
            {
                var elements = col.WhereElementIsNotElementType().ToElements();
                foreach (var instance in elements)
                {
                    if (instance.Category != null && instance.Category.AllowsBoundParameters && !ignoreCategories.Contains(instance.Category.Name)
                        && categories.Where(f => f.Id == instance.Category.Id).FirstOrDefault() == null)
                    {
                        categories.Add(instance.Category);
                    }
                }

                return categories;
            }
        }

        /// <summary>
        /// Reads the ViewCategories text from Documentation/PDTSettings.xml under the configured
        /// path, or returns an empty string when the file or the node is missing. With XmlResolver
        /// set to null, no external resources are fetched while loading.
        /// </summary>
        public static string GetCategoriestoExclude()
        {
            var documentationCategories = string.Empty;
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;

            var path = Path.Combine(InfoRepository.ReadConfigPath("RalneFen"), "Documentation", "PDTSettings.xml");
            if (!File.Exists(path))
            {
                return documentationCategories;
            }
            xDoc.Load(path);
            var xNode = xDoc.SelectSingleNode("//ViewCategories");
            if (xNode != null)
            {
                documentationCategories = xNode.InnerText;
            }
            return documentationCategories;
        }

        private void HideElements(View view, ICollection<ElementId> elementsToHide)
        {
            // The view's own id is dropped from the list before hiding.
            view.HideElements(elementsToHide.Where(h => h.IntegerValue != view.Id.IntegerValue).ToList());
        }

        private void UnhideElements(View view, ICollection<ElementId> elementsToUnhide)
        {
            view.UnhideElements(elementsToUnhide);
        }

        /// <summary>
        /// FilterforView
        /// </summary>
        /// <param name="view"></param>
        /// <param name="element"></param>
        /// <param name="viewTemplate"></param>
        /// <param name="viewFilterDef"></param>
        /// <returns></returns>
        public bool FilterforView(View view, Element element, View viewTemplate, ViewFilterDefinition viewFilterDef)
        {


            // Adds a parameter filter built from the element's value of the definition's
            // parameter, plus optionally the template's filters, in the order FilterPosition sets.
            // Returns true only when the element's own parameter produced a filter; failures are
            // swallowed and give false.
            var result = false;
            if (view == null || element == null)
            {
                return result;
            }

            // Assemblies and groups first try their members until one succeeds, then still try
            // their own parameter below. The members' results do not change the return value.
            if (element is AssemblyInstance || element is Group)
            {
                ICollection<ElementId> memberIds = null;
                if (element is AssemblyInstance)
                {
                    memberIds = (element as AssemblyInstance).GetMemberIds();
                }
                else if (element is Group)
                {
                    memberIds = (element as Group).GetMemberIds();
                }

                if (memberIds != null)
                {
                    foreach (var item in memberIds)
                    {
                        var memberElement = element.Document.GetElement(item);
                        if (memberElement != null && FilterforView(view, memberElement, viewTemplate, viewFilterDef))
                        {
                            break;
                        }
                    }
                }
            }

            var filterParameter = ParameterRepository.GetParameter(element, viewFilterDef.ParameterName);
            if (filterParameter != null && filterParameter.HasValue)
            {
                try
                {
                    // The parameter must have an instance binding, and its bound categories are
                    // narrowed to those that filters accept. Any other binding makes the cast
                    // null, and the next line throws into the catch.
                    var categories = view.Document.ParameterBindings[filterParameter.Definition] as InstanceBinding;
                    List<ElementId> categoryIds = new List<ElementId>();

                    List<ElementId> categoriesForElement = ParameterFilterUtilities.GetAllFilterableCategories().ToList();
                    foreach (Category cat in categories.Categories)
                    {
                        if (categoriesForElement.Contains(cat.Id))
                        {
                            categoryIds.Add(cat.Id);
                        }
                    }

                    var filterName = filterParameter.AsString();
                    var parameterFilters = new FilteredElementCollector(view.Document).OfClass(typeof(ParameterFilterElement));
                    // Example names: parameter 'Zone' with Equal and value 'A' gives 'Zone = A';
                    // HasParameter gives ' HasParameter Zone', with a leading space.
                    string name = GetParameterFilterName(viewFilterDef.ParameterName, viewFilterDef.FilterCriterium, filterName);
                    var parameterFilterElement = parameterFilters.Where(p => p.Name == name).Cast<ParameterFilterElement>().FirstOrDefault();

                    // A filter with the same name is reused as it stands. Only a new filter gets
                    // categories and a rule, and its rules ignore case.
                    if (parameterFilterElement == null)
                    {
                        parameterFilterElement = ParameterFilterElement.Create(view.Document, name, categoryIds);

                        IList<FilterRule> filters = new List<FilterRule>();

                        switch (viewFilterDef.FilterCriterium)
                        {
                            case ViewFilterCriterium.HasParameter:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateSharedParameterApplicableRule(viewFilterDef.ParameterName));
                                    break;
                                }
                            case ViewFilterCriterium.Equal:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateEqualsRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                            case ViewFilterCriterium.NotEqual:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateNotEqualsRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                            case ViewFilterCriterium.Greater:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateGreaterRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                            case ViewFilterCriterium.GreaterOrEqual:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateGreaterOrEqualRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                            case ViewFilterCriterium.Lower:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateLessRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                            case ViewFilterCriterium.LowerOrEqual:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateLessOrEqualRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                            case ViewFilterCriterium.Contains:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateContainsRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                            case ViewFilterCriterium.NotContains:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateNotContainsRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                            case ViewFilterCriterium.StartsWith:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateBeginsWithRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                            case ViewFilterCriterium.NotStartsWith:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateNotBeginsWithRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                            case ViewFilterCriterium.EndsWith:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateEndsWithRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                            case ViewFilterCriterium.NotEndsWith:
                                {
                                    filters.Add(ParameterFilterRuleFactory.CreateNotEndsWithRule(filterParameter.Id, filterName, false));
                                    break;
                                }
                        }

                        SetParameterFilterRules(parameterFilterElement, filters);
                    }

                    // First: own filter, then the template's filters. Last: the template's
                    // filters, then own. Second: own filter only. Each own filter gets black
                    // projection lines and the definition's visibility.
                    switch (viewFilterDef.FilterPosition)
                    {
                        case FilterPosition.First:
                            {
                                var ogs = new OverrideGraphicSettings();
                                ogs.SetProjectionLineColor(new Color(0, 0, 0));
                                view.SetFilterOverrides(parameterFilterElement.Id, ogs);
                                view.SetFilterVisibility(parameterFilterElement.Id, viewFilterDef.Visibility);

                                if (viewTemplate != null)
                                {
                                    foreach (var item in viewTemplate.GetFilters())
                                    {
                                        view.SetFilterOverrides(item, viewTemplate.GetFilterOverrides(item));
                                        view.SetFilterVisibility(item, viewTemplate.GetFilterVisibility(item));
                                    }
                                }

                                break;
                            }
                        case FilterPosition.Last:
                            {
                                if (viewTemplate != null)
                                {
                                    foreach (var item in viewTemplate.GetFilters())
                                    {
                                        view.SetFilterOverrides(item, viewTemplate.GetFilterOverrides(item));
                                        view.SetFilterVisibility(item, viewTemplate.GetFilterVisibility(item));
                                    }
                                }

                                var ogs = new OverrideGraphicSettings();
                                ogs.SetProjectionLineColor(new Color(0, 0, 0));
                                view.SetFilterOverrides(parameterFilterElement.Id, ogs);
                                view.SetFilterVisibility(parameterFilterElement.Id, viewFilterDef.Visibility);
                                break;
                            }
                        case FilterPosition.Second:
                            {
                                var ogs = new OverrideGraphicSettings();
                                ogs.SetProjectionLineColor(new Color(0, 0, 0));
                                view.SetFilterOverrides(parameterFilterElement.Id, ogs);
                                view.SetFilterVisibility(parameterFilterElement.Id, viewFilterDef.Visibility);

                                break;
                            }
                    }

                    result = true;
                }
                catch (Exception ex)
                {
                    // Errors are discarded, and the method returns false.
                    ex.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// SetParameterFilterRules
        /// </summary>
        /// <param name="filterElement"></param>
        /// <param name="filterRules"></param>
        public void SetParameterFilterRules(ParameterFilterElement filterElement, IList<FilterRule> filterRules)
        {
            if (filterElement == null)
            {
                return;
            }
            // Version strings are compared as text. Four-digit versions from '2019' on take the
            // 2019 route; older ones call SetRules directly.
            if (filterElement.Document.Application.VersionNumber.CompareTo("2019") >= 0)
            {
                SetParameterFilterRules2019(filterElement, filterRules);
            }
            else
            {
                SetParameterFilterRules2018(filterElement, filterRules);
            }
        }

        public void SetParameterFilterRules2018(ParameterFilterElement filterElement, IList<FilterRule> filterRules)
        {
            filterElement.SetRules(filterRules);
        }

        public void SetParameterFilterRules2019(ParameterFilterElement filterElement, IList<FilterRule> filterRules)
        {
            // Delegates to whatever IViewRepository KernelHelper returns for this document and the
            // current culture name.
            var viewRepository = KernelHelper.GetClass<IViewRepository>(filterElement.Document, CultureInfo.CurrentCulture.Name);
            viewRepository.SetParameterFilterRules(filterElement, filterRules);
        }

        /// <summary>
        /// Builds the filter name from the parameter, the criterion text from
        /// GetDescriptionForFilterCriterium and the value; None gives an empty name.
        /// </summary>
        private string GetParameterFilterName(string parameterName, ViewFilterCriterium filterCriterium, string paramValue)
        {
            var name = string.Empty;
            var filter = GetDescriptionForFilterCriterium(filterCriterium);
            switch (filterCriterium)
            {
                case ViewFilterCriterium.None:
                    name = string.Empty;
                    break;
                case ViewFilterCriterium.HasParameter:
                    name = filter + parameterName;
                    break;
                default:
                    name = parameterName + filter + paramValue;
                    break;
            }
            return name;
        }

        private string GetDescriptionForFilterCriterium(ViewFilterCriterium filterCriterium)
        {
            var filterCriteriumDescription = string.Empty;
            switch (filterCriterium)
            {
                case ViewFilterCriterium.HasParameter:
                    filterCriteriumDescription = "HasParameter";
                    break;
                case ViewFilterCriterium.Equal:
                    filterCriteriumDescription = "=";
                    break;
                case ViewFilterCriterium.NotEqual:
                    filterCriteriumDescription = "!=";
                    break;
                case ViewFilterCriterium.Greater:
                    filterCriteriumDescription = ">";
                    break;
                case ViewFilterCriterium.GreaterOrEqual:
                    filterCriteriumDescription = ">=";
                    break;
                case ViewFilterCriterium.Lower:
                    filterCriteriumDescription = "<";
                    break;
                case ViewFilterCriterium.LowerOrEqual:
                    filterCriteriumDescription = "<=";
                    break;
                case ViewFilterCriterium.Contains:
                    filterCriteriumDescription = "Contains";
                    break;
                case ViewFilterCriterium.NotContains:
                    filterCriteriumDescription = "Not Contains";
                    break;
                case ViewFilterCriterium.StartsWith:
                    filterCriteriumDescription = "Begins With";
                    break;
                case ViewFilterCriterium.NotStartsWith:
                    filterCriteriumDescription = "Not Begins With";
                    break;
                case ViewFilterCriterium.EndsWith:
                    filterCriteriumDescription = "Ends With";
                    break;
                case ViewFilterCriterium.NotEndsWith:
                    filterCriteriumDescription = "Not Ends With";
                    break;
            }
            // Non-empty descriptions are padded with one space on each side, so '=' becomes ' = '.
            if (!string.IsNullOrEmpty(filterCriteriumDescription))
            {
                filterCriteriumDescription = string.Format(" {0} ", filterCriteriumDescription);
            }
            return filterCriteriumDescription;
        }

        /// <summary>
        /// GetViewFamilyTypeId
        /// </summary>
        /// <param name="viewFamilyId"></param>
        /// <param name="viewFamilyTypeName"></param>
        /// <returns></returns>
        private int GetViewFamilyTypeId(int viewFamilyId, string viewFamilyTypeName)
        {
            // The family number is parsed back into ViewFamily. A type with the given name is
            // preferred, otherwise any type in that family. With none, FirstOrDefault yields null
            // and reading Id throws.
            var viewFamilyType =
               from elem in new FilteredElementCollector(_document).OfClass(typeof(ViewFamilyType))
               let type = elem as ViewFamilyType
               where type.ViewFamily == (ViewFamily)Enum.Parse(typeof(ViewFamily), viewFamilyId.ToString())
                     && type.Name == viewFamilyTypeName
               select type;
            if (viewFamilyType.Count() == 0)
            {
                viewFamilyType =
               from elem in new FilteredElementCollector(_document).OfClass(typeof(ViewFamilyType))
               let type = elem as ViewFamilyType
               where type.ViewFamily == (ViewFamily)Enum.Parse(typeof(ViewFamily), viewFamilyId.ToString())
               select type;
            }

            return viewFamilyType.FirstOrDefault().Id.IntegerValue;
        }

        /// <summary>
        /// GetViewportIdByName
        /// </summary>
        /// <param name="viewPortName"></param>
        /// <returns></returns>
        private int GetViewportIdByName(string viewPortName)
        {
            // -1 when no viewport type has that name.
            var result = -1;
            var selection = _collectionrepository.GetViewports().FirstOrDefault(p => p.Value.Name.Equals(viewPortName));
            if (!string.IsNullOrEmpty(selection.Key))
            {
                result = selection.Value.Id;
            }
            return result;
        }

        private Level GetLevel(string levelName)
        {
            // Returns null when the name is unknown or the element no longer exists; a non-Level
            // element makes the cast throw.
            var selection = _collectionrepository.GetLevels().FirstOrDefault(l => l.Value.Name.Equals(levelName));

            if (!string.IsNullOrEmpty(selection.Key))
            {
                var element = _document.GetElement(new ElementId(selection.Value.Id));
                if (element != null)
                {
                    return (Level)element;
                }
            }

            return null;
        }

        /// <summary>
        /// GetViewTemplates
        /// </summary>
        /// <returns></returns>
        public List<View> GetViewTemplates()
        {
            // Every template view in the document.
            var viewTemplates = new List<View>();

            var views = new FilteredElementCollector(_document).OfClass(typeof(View)).ToElements();
            foreach (var item in views)
            {
                if ((item as View).IsTemplate)
                {
                    viewTemplates.Add(item as View);
                }
            }

            return viewTemplates;
        }

        /// <summary>
        /// GetViewTemplates
        /// </summary>
        /// <param name="documentationLayout"></param>
        /// <returns></returns>
        public List<View> GetViewTemplates(DocumentationLayout documentationLayout)
        {
            var viewTemplates = new List<View>();
            // Returns an empty list when there is no layout, no view definitions, or no definition
            // that links its template. Otherwise returns the templates whose ids the linked
            // definitions name.
            if (documentationLayout == null || documentationLayout.ViewLayout.Views == null)
            {
                return viewTemplates;
            }

            var views = new FilteredElementCollector(_document).OfClass(typeof(View));
            var linkedViewDefinitions = documentationLayout.ViewLayout.Views.Where(item => item.LinkViewTemplate);
            if (linkedViewDefinitions.Count() < 1)
            {
                return viewTemplates;
            }

            var viewTemplateIds = linkedViewDefinitions.Select(item => item.ViewTemplate).Select(item => item.Id).ToList();
            foreach (var item in views.ToElements())
            {
                var t = item as View;
                if (t.IsTemplate && viewTemplateIds.Contains(t.Id.IntegerValue))
                {
                    viewTemplates.Add(t);
                }
            }

            return viewTemplates;
        }

        /// <summary>
        /// Earlier views with this code and Document ID, excluding currentView. Parameter ids are
        /// read from currentView, so a view without the code parameter yields an empty list, and
        /// one without Document ID matches on code alone. Both string comparisons ignore case.
        /// </summary>
        private List<View> GetExistingViewsForDefinition(View currentView, string viewDefinitionCode, string elementKey)
        {
            var views = new List<View>();
            if (String.IsNullOrEmpty(viewDefinitionCode) || String.IsNullOrEmpty(elementKey))
            {
                return views;
            }

            var viewFilter = new FilteredElementCollector(_document).OfClass(typeof(View));

            var codeParameter = ParameterRepository.GetParameter(currentView, "DALRIVIK_Documentation code");
            if (codeParameter != null)
            {
                var filter1 = new ElementParameterFilter(new FilterStringRule(new ParameterValueProvider(codeParameter.Id), new FilterStringEquals(), viewDefinitionCode, false));
                viewFilter.WherePasses(filter1);

                var elementIdParameter = ParameterRepository.GetParameter(currentView, "DALRIVIK_Document ID");
                if (elementIdParameter != null)
                {
                    var filter2 = new ElementParameterFilter(new FilterStringRule(new ParameterValueProvider(elementIdParameter.Id), new FilterStringEquals(), elementKey, false));
                    viewFilter.WherePasses(filter2);
                }
                foreach (var element in viewFilter.ToElements())
                {
                    if (!element.Id.Equals(currentView.Id))
                    {
                        views.Add(element as View);
                    }
                }

            }

            return views;
        }




        /// <summary>
        /// GetViewsWithStatus
        /// </summary>
        /// <param name="status"></param>
        /// <param name="checkUpdatedByUser"></param>
        /// <returns></returns>
        public List<View> GetViewsWithStatus(string status, bool checkUpdatedByUser)
        {
            var views = new List<View>();
            if (string.IsNullOrEmpty(status))
            {
                return views;
            }

            // The first 3D view only supplies the parameter ids; with no 3D view in the document
            // the result is empty.
            var viewFilter = new FilteredElementCollector(_document).OfClass(typeof(View3D));
            var currentView = viewFilter.FirstOrDefault() as View;
            if (currentView == null)
            {
                return views;
            }

            viewFilter = new FilteredElementCollector(_document).OfClass(typeof(View));

            var statusParameter = ParameterRepository.GetParameter(currentView, "DALRIVIK_Document status");
            if (statusParameter != null)
            {
                var filter1 = new ElementParameterFilter(new FilterStringRule(new ParameterValueProvider(statusParameter.Id), new FilterStringEquals(), status, false));
                viewFilter.WherePasses(filter1);

                if (checkUpdatedByUser)
                {
                    var updateParameter = ParameterRepository.GetParameter(currentView, "DALRIVIK_Documentation updated by user");
                    if (updateParameter != null)
                    {
                        // Updated-by-user is stored as an integer, and only views with the value 1
                        // pass.
                        var filter2 = new ElementParameterFilter(new FilterIntegerRule(new ParameterValueProvider(updateParameter.Id), new FilterNumericEquals(), 1));
                        viewFilter.WherePasses(filter2);
                    }
                }

                foreach (var element in viewFilter.ToElements())
                {
                    views.Add(element as View);
                }
            }

            return views;
        }

        private List<ViewSchedule> GetExistingSchedulesForDefinition(View currentView, ScheduleDefinition scheduleDefinition, string elementKey)
        {
            var schedules = new List<ViewSchedule>();
            // Same search as GetExistingViewsForDefinition, limited to schedules and keyed on the
            // definition's code.
            if (scheduleDefinition == null || String.IsNullOrEmpty(elementKey))
            {
                return schedules;
            }

            var viewFilter = new FilteredElementCollector(_document).OfClass(typeof(ViewSchedule));

            var codeParameter = ParameterRepository.GetParameter(currentView, "DALRIVIK_Documentation code");
            if (codeParameter != null)
            {
                var filter1 = new ElementParameterFilter(new FilterStringRule(new ParameterValueProvider(codeParameter.Id), new FilterStringEquals(), scheduleDefinition.Code, false));
                viewFilter.WherePasses(filter1);

                var elementIdParameter = ParameterRepository.GetParameter(currentView, "DALRIVIK_Document ID");
                if (elementIdParameter != null)
                {
                    var filter2 = new ElementParameterFilter(new FilterStringRule(new ParameterValueProvider(elementIdParameter.Id), new FilterStringEquals(), elementKey, false));
                    viewFilter.WherePasses(filter2);
                }
                foreach (var element in viewFilter.ToElements())
                {
                    if (!element.Id.Equals(currentView.Id))
                    {
                        schedules.Add(element as ViewSchedule);
                    }
                }

            }

            return schedules;
        }

        /// <summary>
        /// Is v perpendicular to horizontal plane, i.e. vertically oriented?
        /// </summary>
        private bool IsVertical(XYZ v)
        {
            // A vector counts as vertical when both X and Y are within _eps of zero.
            return IsAlmostZero(v.X) && IsAlmostZero(v.Y);
        }

        private bool IsAlmostZero(double a)
        {
            return _eps > Math.Abs(a);
        }

        /// <summary>
        /// Is v perpendicular to w?
        /// </summary>
        private bool IsPerpendicular(XYZ v, XYZ w)
        {
            // Perpendicular means both vectors are longer than _eps and |dot| is below it. The
            // vectors are not normalized, so long vectors need a closer angle to pass. Example:
            // (1, 0, 0) and (0, 2, 0) give dot 0 and true.
            var a = v.GetLength();
            var b = w.GetLength();
            var c = Math.Abs(v.DotProduct(w));
            return _eps < a && _eps < b && _eps > c;
        }

        /// <summary>
        /// Return the signed volume of the parallelepiped
        /// defined by the three vectors. If the vectors are
        /// right handed, i.e. following the right hand rule,
        /// then the result is positive, otherwise it is
        /// negative.
        /// </summary>
        private double SignedParallelipedVolume(XYZ a, XYZ b, XYZ c)
        {
            // Equals the determinant of the matrix with rows a, b and c.
            return a.CrossProduct(b).DotProduct(c);
        }

        /// <summary>
        /// Is the given ordered set of three vectors
        /// oriented right handed, i.e. do they follow
        /// the right hand rule?
        /// </summary>
        private bool IsRightHanded(XYZ a, XYZ b, XYZ c)
        {
            return 0 < SignedParallelipedVolume(a, b, c);
        }

        /// <summary>
        /// Return the four corners of the given bounding
        /// box at its minimum Z height, ignoring vertical
        /// rotation.
        /// </summary>
        private XYZ[] GetCorners(BoundingBoxXYZ b)
        {
            // Corners are taken at the minimum Z in this order: (minX,minY), (maxX,minY),
            // (maxX,maxY), (minX,maxY).
            var z = b.Min.Z;

            return new[] {
                new XYZ(b.Min.X, b.Min.Y, z),
                new XYZ(b.Max.X, b.Min.Y, z),
                new XYZ(b.Max.X, b.Max.Y, z),
                new XYZ(b.Min.X, b.Max.Y, z) };
        }

        /// <summary>
        /// Return a transformed copy of the given bounding
        /// box, ignoring vertical rotation.
        /// </summary>
        private BoundingBoxXYZ RotateBoundingBox(BoundingBoxXYZ b, Transform t)
        {
            // Transforms the four bottom corners, takes their extents and adds the height back
            // onto Max.Z; b itself is changed and returned.
            var height = b.Max.Z - b.Min.Z;

            var a = GetCorners(b)
                .Select(p => new XyzComparable(t.OfPoint(p)))
                .ToArray();

            b.Min = new XYZ(a.Min(p => p.X), a.Min(p => p.Y), a.Min(p => p.Z));
            b.Max = new XYZ(a.Max(p => p.X), a.Max(p => p.Y), a.Max(p => p.Z));
            b.Max += height * XYZ.BasisZ;

            return b;
        }

        /// <summary>
        /// Return a transformed copy of the given bounding
        /// box, rotated by the given angle in radians
        /// around the vertical Z axis.
        /// </summary>
        private BoundingBoxXYZ RotateBoundingBox(BoundingBoxXYZ b, double angle)
        {
            var height = b.Max.Z - b.Min.Z;

            var corners = GetCorners(b);
            var q = new List<XYZ>();

            foreach (var r in corners)
            {
                // Turns each corner about the world origin, clockwise for positive angles.
                // Example: angle π/2 takes (1, 0) to (0, -1).
                var x = r.X * Math.Cos(angle) + r.Y * Math.Sin(angle);
                var y = -r.X * Math.Sin(angle) + r.Y * Math.Cos(angle);
                q.Add(new XYZ(x, y, r.Z));
            }

            var a = q.Select(p => new XyzComparable(p)).ToArray();

            b.Min = new XYZ(a.Min(p => p.X), a.Min(p => p.Y), a.Min(p => p.Z));
            b.Max = new XYZ(a.Max(p => p.X), a.Max(p => p.Y), a.Max(p => p.Z));
            b.Max += height * XYZ.BasisZ;

            return b;
        }

        /// <summary>
        /// Finds where a cut-type definition needs separate sections. Up lines of the element and
        /// of qualifying nested members are sorted by origin Z, and each gap wider than the section
        /// width yields the midpoint between the two line origins.
        /// </summary>
        private List<XYZ> GetUpPoints(View vw, Element oElem, DocumentationLayout layout, ElementInfoforView elementInfo)
        {
            List<XYZ> resultPoints = new List<XYZ>();

            ICollection<Line> ups = new Collection<Line>();
            ICollection<Line> down = new Collection<Line>();

            var linesCollection = GeometryHelper.GetGeometryLinesFromElement(oElem, vw, elementInfo);
            foreach (var line in linesCollection[0])
            {
                down.Add(line);
            }
            foreach (var line in linesCollection[1])
            {
                ups.Add(line);
            }

            var familyInst = oElem as FamilyInstance;
            var member = _document.GetElement(oElem.GetTypeId());
            Parameter parameter = null;

            // Nested families up to three levels deep add their lines when their type has "DALRIVIK
            // Analyze Dimensions" greater than 0.
            if (familyInst != null)
            {
                // GetSubElements lists the instance itself and its level first, so their types are
                // checked too, and the instance's own lines can be added a second time.
                var subComponents = GetSubElements(familyInst).ToList();
                if (subComponents != null)
                {
                    foreach (var item in GetSubElements(familyInst).ToList())
                    {
                        var element = _document.GetElement(item);
                        member = _document.GetElement(element.GetTypeId());
                        if (member != null)
                        {
                            parameter = member.GetParameters("DALRIVIK Analyze Dimensions").FirstOrDefault();
                            if (parameter != null && parameter.AsInteger() > 0)
                            {
                                linesCollection = GeometryHelper.GetGeometryLinesFromElement(element, vw, elementInfo);
                                foreach (var line in linesCollection[0])
                                {
                                    down.Add(line);
                                }
                                foreach (var line in linesCollection[1])
                                {
                                    ups.Add(line);
                                }
                            }
                        }
                        familyInst = element as FamilyInstance;

                        if (familyInst != null)
                        {
                            var subElementIds = GetSubElements(familyInst).ToList();
                            if (subElementIds != null)
                            {
                                foreach (var subElementId in GetSubElements(familyInst).ToList())
                                {
                                    var memberElement = _document.GetElement(subElementId);
                                    member = _document.GetElement(memberElement.GetTypeId());
                                    if (member != null)
                                    {
                                        parameter = member.GetParameters("DALRIVIK Analyze Dimensions").FirstOrDefault();
                                        if (parameter != null && parameter.AsInteger() > 0)
                                        {
                                            linesCollection = GeometryHelper.GetGeometryLinesFromElement(memberElement, vw, elementInfo);
                                            foreach (var line in linesCollection[0])
                                            {
                                                down.Add(line);
                                            }
                                            foreach (var line in linesCollection[1])
                                            {
                                                ups.Add(line);
                                            }
                                        }
                                    }
                                    familyInst = memberElement as FamilyInstance;

                                    if (familyInst != null)
                                    {
                                        subElementIds = GetSubElements(familyInst).ToList();
                                        if (subElementIds != null)
                                        {
                                            foreach (var nestedSubElementId in GetSubElements(familyInst).ToList())
                                            {
                                                var memberElem = _document.GetElement(nestedSubElementId);
                                                member = _document.GetElement(memberElem.GetTypeId());
                                                if (member != null)
                                                {
                                                    parameter = member.GetParameters("DALRIVIK Analyze Dimensions").FirstOrDefault();
                                                    if (parameter != null && parameter.AsInteger() > 0)
                                                    {
                                                        linesCollection = GeometryHelper.GetGeometryLinesFromElement(memberElem, vw, elementInfo);
                                                        foreach (var line in linesCollection[0])
                                                        {
                                                            down.Add(line);
                                                        }
                                                        foreach (var line in linesCollection[1])
                                                        {
                                                            ups.Add(line);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }

            if (ups.Count > 0)
            {
                var grouped = ups.ToList().OrderBy(l => l.Origin.Z).ToList();

                // SectionWidth is in millimetres and is converted to feet.
                var maximumSectionWidth = layout.ViewLayout.SectionWidth / ScheduleRepository.FEET_TO_MM;

                for (int i = 0; i < grouped.Count() - 1; i++)
                {
                    // Example: with a 3 ft limit and up lines at Z 0, 2 and 10, only the gap from
                    // 2 to 10 qualifies, giving one point at Z 6. No gap gives no points, and so
                    // no views.
                    if (Math.Round(grouped[i + 1].Origin.Z, 12) - Math.Round(grouped[i].Origin.Z, 12) > maximumSectionWidth)
                    {
                        resultPoints.Add(grouped[i].Origin + ((grouped[i + 1].Origin - grouped[i].Origin) / 2));
                    }
                }
            }

            return resultPoints;
        }

        /// <summary>
        /// Recursive list: the element, its level when LevelId names a Level, then the same for
        /// every subcomponent. Ids can repeat; for example, instance A on level L with subcomponent
        /// B on L gives A, L, B, L.
        /// </summary>
        private Collection<ElementId> GetSubElements(Element element)
        {
            var elementSet = new Collection<ElementId>() { element.Id };
            if (_document.GetElement(element.LevelId) is Level)
            {
                elementSet.Add(element.LevelId);
            }

            var familyinstance = element as FamilyInstance;
            if (familyinstance != null)
            {
                var subElementIds = familyinstance.GetSubComponentIds().ToList();
                if (subElementIds.Count > 0)
                {
                    foreach (var subElementId in subElementIds)
                    {
                        foreach (var eid in GetSubElements(_document.GetElement(subElementId)))
                        {
                            elementSet.Add(eid);
                        }
                    }
                }
            }

            return elementSet;
        }
    }
}
