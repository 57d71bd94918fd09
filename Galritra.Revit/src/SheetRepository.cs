/*
 * Lays out and creates Revit sheets for documentation layouts. CreateSheetsforElements first sizes
 * every prepared view, then turns each selected element, group, assembly, category key, scope box
 * or the project information into one ViewSheetInfo per sheet definition through
 * CreateSheetsforElement. That method uses GetCellSizes, GetRowHeights, GetColumnWidths and the
 * Calculate helpers to compute viewport centres in sheet feet. Without multiple elements per
 * sheet, those infos become sheets at once through CreateSheets; with them, they pile up in
 * m_multisheets and are packed by AnalyzeViewSets and CreateMultipleElementSheets at the end.
 * CreateSheet places the views, numbers and names each sheet, and keeps it or rolls it back in
 * favour of a matching existing sheet. The title block outline fields set by SetSheetOutline are
 * shared state that every position calculation reads.
 */
using Autodesk.Revit.DB;
using RalneFen.Definitions;
using RalneFen.Definitions.Documentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galritra.Global;
using Galritra.Revit.Resources;
using View = Autodesk.Revit.DB.View;

namespace Galritra.Revit
{
    /// <summary>
    /// Instance state persists between calls, so later calls continue from the counters, sheet
    /// number, outline values and stored layouts left by earlier ones.
    /// </summary>
    public class SheetRepository
    {
        /// <summary>
        /// Raised while sheets are laid out: once per element with a format text, m_totalSheetCount
        /// and m_currentSheetCount, then once per sheet definition with null text, 0 and the
        /// current count.
        /// </summary>
        public event CustomEventHandlers.OnSpecificProgressChanged specificProgressChanged;
        private readonly Document m_document;
        private readonly CollectionRepository m_collectionrepository;
        /// <summary>
        /// Set to 0 per multi-element layout and to 1 when creation starts, then raised with each
        /// further shared sheet that is started.
        /// </summary>
        private int m_multiCreated;
        /// <summary>
        /// Title block geometry in sheet feet written by SetSheetOutline: outline width and height,
        /// Max.U as m_sheetShiftX and Min.V as m_sheetShiftY, plus the horizontal view offset in
        /// mm. All layout math reads these values, so they describe the last title block measured.
        /// </summary>
        private double m_outlineU, m_outlineV, m_sheetShiftX, m_sheetShiftY, m_viewOffsetH;
        /// <summary>
        /// Progress counters. The total is set at the start of CreateSheetsforElements and may
        /// grow. The current count rises once per sheet definition.
        /// </summary>
        private int m_totalSheetCount, m_currentSheetCount;
        /// <summary>
        /// Errors from sheet creation, numbering and naming are appended here and are not cleared
        /// by this class.
        /// </summary>
        public List<LogItem> LogItems = new List<LogItem>();
        /// <summary>
        /// Layouts waiting for multi-element packing. CreateSheetsforElement appends to this list
        /// and CreateSheetsforElements reads all of it at the end.
        /// </summary>
        private readonly List<ViewSheetInfo> m_multisheets = new List<ViewSheetInfo>();
        /// <summary>
        /// Text of the next sheet number used during layout, reset from the layout's FirstNumber at
        /// each CreateSheetsforElements call.
        /// </summary>
        private string m_sheetNum = "1";

        /// <summary>
        /// Initializes a new instance of the SheetRepository class
        /// </summary>
        /// <param name="document">A Revit document object</param>
        public SheetRepository(object document)
        {
            // The argument is cast directly, so anything other than a Revit Document throws
            // InvalidCastException. The collection repository uses the language currently set on
            // GalritraResourceManager.
            this.m_document = (Document) document;
            m_collectionrepository = new CollectionRepository(m_document, GalritraResourceManager.Language);
        }

        public SheetRepository(object document, string language)
        {
            this.m_document = (Document)document;
            // Sets the shared static language before building the collection repository, so the
            // change also applies to every later user of GalritraResourceManager.
            GalritraResourceManager.Language = language;
            m_collectionrepository = new CollectionRepository(m_document, GalritraResourceManager.Language);
        }

        /// <summary>
        /// Returns every sheet created or matched as already existing, keyed to its status.
        /// numSheetsFailed grows by the number of sheet definitions for each source that yielded no
        /// sheets. This happens only when sheets are not shared by multiple elements, because in
        /// that mode per-element calls return nothing and sheets appear only at the end.
        /// </summary>
        public Dictionary<ViewSheet, SheetItemStatus> CreateSheetsforElements(DocumentationLayout documentationLayout,
            List<ViewDataforSheet> createdViews, out int numSheetsFailed)
        {
            Dictionary<ViewSheet, SheetItemStatus> createdSheets = new Dictionary<ViewSheet, SheetItemStatus>();
            numSheetsFailed = 0;
            int numSheetsExpected = documentationLayout.SheetLayout.Sheets.Count;

            NativeMethods.SetStatusBarText(GalritraResourceManager.GetResourceString("PreparingSheetData"));
            m_currentSheetCount = 0;
            // The progress total assumes one source per selection or selected element, each
            // producing every sheet definition. For example, 3 sheet definitions, 2 selections and
            // 0 selected elements give 6. The assembly branches raise the total later when a
            // selection expands into several assemblies.
            m_totalSheetCount = documentationLayout.SheetLayout.Sheets.Count *
                                (documentationLayout.RalneFenSelections.Count +
                                 documentationLayout.SelectedElements.Count);

            // The counter keeps running across all sources of this call and is advanced once per
            // generated sheet in CreateSheetsforElement.
            m_sheetNum = !string.IsNullOrEmpty(documentationLayout.SheetLayout.FirstNumber) ? documentationLayout.SheetLayout.FirstNumber : "1";

            //Determine sizes of all the views to be placed on sheet
            foreach (var createdView in createdViews)
            {
                // Each entry's ViewWidth and ViewHeight end up in sheet feet. Ids that no longer
                // resolve to a view keep whatever sizes they already had.
                var view = m_document.GetElement(new ElementId(createdView.ViewId)) as View;
                if (view == null) continue;
                switch (view.ViewType)
                {
                    case ViewType.ThreeD:
                        // 3D views are sized from their section box as projected by GetUV, then
                        // divided by the view scale. For example, a projected width of 10 ft at
                        // scale 50 becomes 0.2 ft on the sheet.
                        var uVs = GetUV(((View3D) view).GetSectionBox());
                        createdView.ViewWidth = uVs.U/view.Scale;
                        createdView.ViewHeight = uVs.V/view.Scale;
                        break;
                    case ViewType.Schedule:
                        // Schedules get zero size, so they add nothing to the maxima in
                        // GetRowHeights and GetColumnWidths and give a zero cell width.
                        createdView.ViewWidth = 0;
                        createdView.ViewHeight = 0;
                        break;
                    case ViewType.Legend:
                        // Legend outlines are taken as they are, without the division by scale
                        // used for crop boxes.
                        createdView.ViewWidth = view.Outline.Max.U - view.Outline.Min.U;
                        createdView.ViewHeight = view.Outline.Max.V - view.Outline.Min.V;
                        break;
                    default:
                        // Only sizes still exactly 0 are filled from the crop box, so a size
                        // preset on the entry wins. A crop box 8 ft wide at Scale 100 gives 0.08
                        // ft.
                        if (createdView.ViewWidth.Equals(0))
                            createdView.ViewWidth = (view.CropBox.Max.X - view.CropBox.Min.X)/view.Scale;
                        if (createdView.ViewHeight.Equals(0))
                            createdView.ViewHeight = (view.CropBox.Max.Y - view.CropBox.Min.Y)/view.Scale;
                        break;
                }
            }

            //Set FixedPosition for rowitems with fixed positions
            foreach (var sheetDefinition in documentationLayout.SheetLayout.Sheets)
            {
                foreach (var sheetrow in sheetDefinition.SheetRows.Values)
                {
                    foreach (var sheetRowItem in sheetrow.RowItems.Values)
                    {
                        // An item is left alone only when neither X nor Y is above -99999.
                        // Otherwise, if it names a view family type, it becomes fixed, and
                        // GetRowHeights, GetColumnWidths and GetCellSizes keep it out of the row
                        // and column flow.
                        if (!(sheetRowItem.X > -99999) && !(sheetRowItem.Y > -99999)) continue;
                        if (!string.IsNullOrEmpty(sheetRowItem.ViewFamilyTypeName))
                            sheetRowItem.FixedPosition = true;
                    }
                }
            }

            var elementSheets = new Dictionary<ViewSheet, SheetItemStatus>();
            int intCount;
            // Each case builds the source for CreateSheetsforElement. That source is later matched
            // against ViewDataforSheet.Source by string form, so prepared views are found only
            // when the two strings are equal.
            switch (documentationLayout.ElementType)
            {
                case DocumentationElementType.ElementsSingle:
                case DocumentationElementType.ElementsPerProject:
                    foreach (RvtReference rvtReference in documentationLayout.SelectedElements)
                    {
                        // Selected elements are passed by integer id, which CreateSheetsforElement
                        // turns into the element's name for the sheet.
                        elementSheets = CreateSheetsforElement(rvtReference.Id, documentationLayout,
                            createdViews);
                        createdSheets.AddRange(elementSheets, false);
                        intCount = elementSheets.Count;
                        if (intCount.Equals(0) && !documentationLayout.SheetLayout.HasMultipleElements)
                            numSheetsFailed += numSheetsExpected;
                    }

                    break;
                case DocumentationElementType.GroupType:
                    foreach (KeyValuePair<string, string> keyValuePair in documentationLayout.RalneFenSelections)
                    {
                        // The selection key is parsed as an integer id, so a non-numeric key
                        // throws FormatException out of this method.
                        string groupelements = m_collectionrepository.GetGroupElements(int.Parse(keyValuePair.Key));
                        // The source string is Value_Key:elements|Key. For Value "G1", Key "305"
                        // and elements "a;b", it is "G1_305:a;b|305". Because it is not numeric,
                        // it is used verbatim as the sheet object name.
                        elementSheets = CreateSheetsforElement(
                            keyValuePair.Value + "_" + keyValuePair.Key + ":" + groupelements + "|" + keyValuePair.Key,
                            documentationLayout, createdViews);
                        createdSheets.AddRange(elementSheets, false);
                        intCount = elementSheets.Count;
                        if (intCount.Equals(0) && !documentationLayout.SheetLayout.HasMultipleElements)
                            numSheetsFailed += numSheetsExpected;
                    }

                    break;
                case DocumentationElementType.AssembliesPerProject:
                    foreach (KeyValuePair<string, string> keyValuePair in documentationLayout.RalneFenSelections)
                    {
                        // Uses the same source format as the group case, with the element list
                        // taken from the assembly instead.
                        string assemblyelements =
                            m_collectionrepository.GetAssemblyElementsAsString(int.Parse(keyValuePair.Key));
                        elementSheets = CreateSheetsforElement(
                            keyValuePair.Value + "_" + keyValuePair.Key + ":" + assemblyelements + "|" + keyValuePair.Key,
                            documentationLayout, createdViews);
                        createdSheets.AddRange(elementSheets, false);
                        intCount = elementSheets.Count;
                        if (intCount.Equals(0) && !documentationLayout.SheetLayout.HasMultipleElements)
                            numSheetsFailed += numSheetsExpected;
                    }

                    break;
                case DocumentationElementType.CategoriesPerGroup:
                case DocumentationElementType.CategoriesPerAssembly:
                case DocumentationElementType.CategoriesPerLevel:
                    foreach (KeyValuePair<string, string> keyValuePair in documentationLayout.RalneFenSelections)
                    {
                        // CategoriesPerLevel satisfies both conditions below, so it produces
                        // sheets for the whole selection and then again for each assembly in it.
                        if (documentationLayout.ElementType == DocumentationElementType.CategoriesPerGroup ||
                            documentationLayout.ElementType == DocumentationElementType.CategoriesPerLevel)
                        {
                            elementSheets = CreateSheetsforElement(keyValuePair.Key + ":" + keyValuePair.Value,
                                documentationLayout, createdViews);
                            createdSheets.AddRange(elementSheets, false);
                            intCount = elementSheets.Count;
                            if (intCount.Equals(0) && !documentationLayout.SheetLayout.HasMultipleElements)
                                numSheetsFailed += numSheetsExpected;
                        }

                        if (documentationLayout.ElementType == DocumentationElementType.CategoriesPerAssembly ||
                            documentationLayout.ElementType == DocumentationElementType.CategoriesPerLevel)
                        {
                            // Everything before the last '|' is split on ';', with empty parts
                            // dropped: "A;B;;C|x" gives A, B and C. A value with no '|' makes
                            // Substring throw ArgumentOutOfRangeException.
                            string[] allAssemblies = keyValuePair.Value.Substring(0, keyValuePair.Value.LastIndexOf('|'))
                                .Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                            // One sheet set per selection is already counted in m_totalSheetCount,
                            // so only the extra assemblies are added. With 2 sheet definitions and
                            // 3 assemblies, this adds 4.
                            m_totalSheetCount +=
                                documentationLayout.SheetLayout.Sheets.Count * (allAssemblies.Length - 1);
                            foreach (string assembly in allAssemblies)
                            {
                                elementSheets = CreateSheetsforElement(assembly, documentationLayout, createdViews);
                                createdSheets.AddRange(elementSheets, false);
                                if (elementSheets.Count.Equals(0) && !documentationLayout.SheetLayout.HasMultipleElements)
                                    numSheetsFailed += numSheetsExpected;
                            }
                        }
                    }

                    break;
                case DocumentationElementType.CategoriesPerView:
                case DocumentationElementType.ElementsPerView:
                    foreach (KeyValuePair<string, string> keyValuePair in documentationLayout.RalneFenSelections)
                    {
                        elementSheets = CreateSheetsforElement(keyValuePair.Key + ":" + keyValuePair.Value,
                            documentationLayout, createdViews);
                        createdSheets.AddRange(elementSheets, false);
                        intCount = elementSheets.Count;
                        if (intCount.Equals(0) && !documentationLayout.SheetLayout.HasMultipleElements)
                            numSheetsFailed += numSheetsExpected;
                    }

                    break;
                case DocumentationElementType.CategoryTypesPerCategory:
                    foreach (KeyValuePair<string, string> keyValuePair in documentationLayout.RalneFenSelections)
                    {
                        // Takes the text after the last '|': "cat|A;B" gives "A;B". With no '|',
                        // LastIndexOf returns -1 and the whole value is used.
                        string assemblies = keyValuePair.Value.Substring(keyValuePair.Value.LastIndexOf('|') + 1);
                        elementSheets = CreateSheetsforElement(assemblies, documentationLayout, createdViews);
                        createdSheets.AddRange(elementSheets, false);
                        intCount = elementSheets.Count;
                        if (intCount.Equals(0) && !documentationLayout.SheetLayout.HasMultipleElements)
                            numSheetsFailed += numSheetsExpected;
                    }

                    break;
                case DocumentationElementType.ProjectInformation_Project:
                case DocumentationElementType.ProjectInformation_Level:
                    // Both project information types produce one sheet set for the project
                    // information element, whose name labels the sheets.
                    elementSheets = CreateSheetsforElement(m_document.ProjectInformation.Id.IntegerValue,
                        documentationLayout, createdViews);
                    createdSheets.AddRange(elementSheets, false);
                    intCount = elementSheets.Count;
                    if (intCount.Equals(0) && !documentationLayout.SheetLayout.HasMultipleElements)
                        numSheetsFailed += numSheetsExpected;
                    break;
                case DocumentationElementType.Spaces_ScopeBox:
                case DocumentationElementType.Spaces_Level:
                    // Selected elements are matched to scope boxes by name, and the first box with
                    // an equal name wins. A name with no match gives a default pair whose null
                    // Value skips the element.
                    Dictionary<int, string> scopeBoxes = m_collectionrepository.GetScopeBoxes();
                    foreach (RvtReference element in documentationLayout.SelectedElements)
                    {
                        KeyValuePair<int, string> scopeBox =
                            scopeBoxes.FirstOrDefault(s => s.Value.Equals(element.Name));
                        if (!string.IsNullOrEmpty(scopeBox.Value))
                        {
                            elementSheets = CreateSheetsforElement(scopeBox.Key, documentationLayout, createdViews);
                            createdSheets.AddRange(elementSheets, false);
                            intCount = elementSheets.Count;
                            if (intCount.Equals(0) && !documentationLayout.SheetLayout.HasMultipleElements)
                                numSheetsFailed += numSheetsExpected;
                        }
                    }

                    break;
            }

            // In single mode, sheets were already created per source. Otherwise
            // CreateSheetsforElement only stored layouts in m_multisheets, and those are packed
            // and created below.
            if (!documentationLayout.SheetLayout.HasMultipleElements) return createdSheets;
            m_multiCreated = 0; // Set multi created sheets number to 0 per sheet layout

            // AnalyzeViewSets gives each stored layout a sheet and row number, which
            // CreateMultipleElementSheets then follows in list order.
            List<ViewSetInfo> viewsets = AnalyzeViewSets(m_multisheets, documentationLayout);
            elementSheets = CreateMultipleElementSheets(viewsets, documentationLayout);
            createdSheets.AddRange(elementSheets, false);
            return createdSheets;
        }

        /// <summary>
        /// Builds one ViewSheetInfo per sheet definition that has a title block, filling its rows
        /// with view centres in sheet feet. It then either creates the sheets now or stores them
        /// for multi-element packing. A source that parses as an integer is read as an element id,
        /// and the sheet object name becomes that element's name. Any other source is used as the
        /// name itself.
        /// </summary>
        public Dictionary<ViewSheet, SheetItemStatus> CreateSheetsforElement(object source, DocumentationLayout documentationLayout, 
            List<ViewDataforSheet> createdViews)
        {
            var createdSheets = new Dictionary<ViewSheet, SheetItemStatus>();
            string sourceName = source.ToString();
            if (int.TryParse(source.ToString(), out int sourceId))
                sourceName = m_document.GetElement(new ElementId(sourceId)).Name;
            var sheets = new List<ViewSheetInfo>();
            // The event is invoked directly, so a handler must be attached before sheets are
            // generated.
            specificProgressChanged(this, new CustomEventHandlers.ProgressArgs(
                GalritraResourceManager.GetResourceString("CreatingSheets") + " {0}/{1}",
                m_totalSheetCount, m_currentSheetCount));

            foreach (var sheetDefinition in documentationLayout.SheetLayout.Sheets)
            {
                // The counter advances for every sheet definition, including ones skipped for
                // lacking a title block.
                m_currentSheetCount += 1;

                NativeMethods.SetStatusBarText(string.Format(
                    GalritraResourceManager.GetResourceString("CreatingSheets") + " {0}/{1}",
                    m_currentSheetCount, m_totalSheetCount));
                specificProgressChanged(this,
                    new CustomEventHandlers.ProgressArgs(null, 0, m_currentSheetCount));

                ViewSheetInfo viewSheetInfo = null;
                if (sheetDefinition.TitleBlock != null)
                {
                    // Must run before any position is computed. CalculateViewLeft,
                    // CalculateViewTop, CalculateCenteredRowMargin and the fixed-position branch
                    // all read the outline and shift values it sets.
                    SetSheetOutline(sheetDefinition.TitleBlock.Id); //Gets the sizes of the titleblock
                    viewSheetInfo = new ViewSheetInfo
                    {
                        TitleblockId = sheetDefinition.TitleBlock.Id,
                        Title = sheetDefinition.Title,
                        ObjectName = sourceName, 
                        SheetNumber = m_sheetNum,
                        SheetCode = sheetDefinition.Code
                    };
                    // Each generated sheet consumes one number. With FirstNumber "1" and two
                    // definitions per source, the second source's sheets continue where the first
                    // source's sheets left off.
                    m_sheetNum = m_sheetNum.GetNextHigherValue(false);

                    m_viewOffsetH = documentationLayout.SheetLayout.ViewOffsetHorizontal;

                    // Column widths are needed only when columns are fixed. The empty list is
                    // never indexed, because every use is guarded by FixedColumns.
                    List<double> columnWidths = sheetDefinition.FixedColumns
                        ? GetColumnWidths(source, sheetDefinition, createdViews)
                        : new List<double>();
                    var cellSizes = GetCellSizes(source, sheetDefinition, createdViews, columnWidths);

                    //Divide views across the sheet
                    int rownumber = 0, columnnumber = 0, intCount;

                    rownumber = 0;
                    columnnumber = 0;
                    // currentX and currentY at exactly 0 tell CalculateViewLeft and
                    // CalculateViewTop to start from the title block's left and top edges. After
                    // that, both hold view centres.
                    double currentX = 0;
                    double currentY = 0;

                    foreach (var sheetRow in sheetDefinition.SheetRows.Values)
                    {
                        var viewSheetRow = new ViewSheetRow {RowNumber = rownumber};
                        //Determine centered left margin if centering is enabled for sheetrow
                        double leftMarginCentered = 0;
                        // In a centred row, the free width is shared out as equal gaps. The row's
                        // cells are found by the R{row} prefix of their names.
                        if (sheetRow.IsCentered)
                        {
                            leftMarginCentered = CalculateCenteredRowMargin(
                                cellSizes.Where(s => s.Name.StartsWith($"R{rownumber}")).ToList(),
                                sheetRow.LeftMargin, sheetDefinition.FixedColumns);
                        }

                        // A row is laid out only when its first cell exists. The names
                        // R{row}C{column} come from GetCellSizes, which counts rows and columns
                        // the same way.
                        var cs = cellSizes.FirstOrDefault(s => s.Name == $"R{rownumber}C{columnnumber}");
                        if (cs != null)
                        {
                            var prevVertCs = new CellSize();
                            // From the second row on, currentY is still the previous row's centre.
                            // Moving down half the previous cell height reaches that row's bottom
                            // before CalculateViewTop adds this row's top margin and half height.
                            if (rownumber > 0)
                            {
                                prevVertCs = cellSizes.FirstOrDefault(s => s.Name == $"R{rownumber - 1}C{columnnumber}");
                                currentY -= prevVertCs.Height / 2;
                            }

                            // Example: a previous centre of 1.5 with height 1 gives 1.0. A top
                            // margin equal to 0.1 ft and a height of 0.6 then give 1.0 - 0.1 - 0.3
                            // = 0.6 as this row's centre.
                            currentY = CalculateViewTop(currentY, cs.Height, sheetRow.TopMargin);


                            foreach (var rowItem in sheetRow.RowItems.Values)
                            {
                                // The cell is read again for each column. A cell with multi
                                // sections is expanded, so each section view gets its own entry
                                // stacked in the same column.
                                cs = cellSizes.FirstOrDefault(s => s.Name == $"R{rownumber}C{columnnumber}");
                                var singleCss = new List<CellSize>();
                                if (cs.MultiSections.Count > 0)
                                    singleCss = cs.MultiSections;
                                else
                                    singleCss.Add(cs);

                                // tempY walks down through stacked sections, while currentY stays
                                // at the row centre for the next column.
                                var tempY = currentY;

                                // Used as the margin for the first cell of a row only, because
                                // CalculateViewLeft ignores leftMargin once currentX is non-zero.
                                var marginFixedColumns = leftMarginCentered - 0.5 * singleCss[0].Width * ScheduleRepository.FEET_TO_MM;
                                // With fixed columns, the gap is 0 after an empty cell (ViewId 0)
                                // and the horizontal offset after a real view. Otherwise the gap
                                // is the centred margin plus the offset. Both values are in mm and
                                // are converted inside CalculateViewLeft.
                                currentX = CalculateViewLeft(currentX, singleCss[0].Width, 
                                    sheetRow.LeftMargin + marginFixedColumns, 
                                    sheetDefinition.FixedColumns
                                        ? singleCss[0].ViewId > 0
                                            ? m_viewOffsetH
                                            : 0
                                        : leftMarginCentered + m_viewOffsetH);

                                foreach (CellSize cellSize in singleCss)
                                {
                                    var viewForSheet = new ViewForSheet
                                    {
                                        ElementKey = cellSize.ElementKey,
                                        MainElement = cellSize.MainElement,
                                        BoundingBoxText = cellSize.BoundingBoxText,
                                        Rotation = rowItem.Rotation == ViewRotation.CW90 ? 1
                                            : rowItem.Rotation == ViewRotation.CCW90 ? 2 : 0
                                    };


                                    // Flowing items take the running position and fixed items use
                                    // their own coordinates. Items without a view family type only
                                    // advance the column position, and only when columns are
                                    // fixed.
                                    if (!string.IsNullOrEmpty(rowItem.ViewFamilyTypeName) && !rowItem.FixedPosition)
                                    {
                                        viewForSheet.X = currentX;
                                        viewForSheet.Y = tempY;
                                        viewForSheet.Width = cellSize.Width;
                                        viewForSheet.Height = cellSize.Height;
                                        viewForSheet.ViewId = cellSize.ViewId;
                                        viewForSheet.ViewPortId = cellSize.ViewPortId;

                                        // Only the last section moves currentX by the second
                                        // half-width, so all sections of a stack share one
                                        // horizontal centre.
                                        if (cellSize.Equals(singleCss.Last()))
                                            currentX += cellSize.Width / 2;
                                        // Moves the stack cursor one section further down:
                                        // CalculateViewTop subtracts the top margin plus half the
                                        // height, then the other half height is subtracted.
                                        tempY = CalculateViewTop(tempY, cellSize.Height, sheetRow.TopMargin);
                                        tempY -= cellSize.Height / 2;
                                    }
                                    else if (rowItem.FixedPosition)
                                    {
                                        // Fixed coordinates are in mm and measure from the
                                        // outline's left and top edges to the view's corner; the
                                        // next two lines turn them into a centre. m_sheetShiftX -
                                        // m_outlineU is the outline's Min.U and m_sheetShiftY +
                                        // m_outlineV is its Max.V. With Min.U 0 and FixedWidth 0.4
                                        // ft, the centre X is the converted X plus 0.2.
                                        viewForSheet.X = rowItem.X / ScheduleRepository.FEET_TO_MM;
                                        viewForSheet.Y = rowItem.Y / ScheduleRepository.FEET_TO_MM;

                                        viewForSheet.X = m_sheetShiftX - m_outlineU + viewForSheet.X + cellSize.FixedWidth / 2;
                                        viewForSheet.Y = m_sheetShiftY + m_outlineV - viewForSheet.Y - cellSize.FixedHeight / 2;

                                        viewForSheet.Width = cellSize.FixedWidth;
                                        viewForSheet.Height = cellSize.FixedHeight;
                                        viewForSheet.ViewId = cellSize.ViewId;
                                        viewForSheet.ViewPortId = cellSize.ViewPortId;
                                        // With fixed columns, a fixed item still advances currentX
                                        // by its column width, so later columns keep their
                                        // positions.
                                        if (sheetDefinition.FixedColumns)
                                        {
                                            marginFixedColumns = leftMarginCentered -
                                                                 0.5 * columnWidths[columnnumber];
                                            if (cellSize.Equals(singleCss.Last()))
                                                currentX = CalculateViewLeft(currentX, columnWidths[columnnumber],
                                                    sheetRow.LeftMargin + marginFixedColumns,
                                                    sheetDefinition.FixedColumns
                                                        ? m_viewOffsetH
                                                        : leftMarginCentered + m_viewOffsetH);
                                        }
                                    }
                                    else if (sheetDefinition.FixedColumns && cellSize.Equals(singleCss.Last()))
                                    {
                                        // Items with no view family type in fixed columns still
                                        // advance currentX by the cell width, keeping the
                                        // following columns aligned.
                                        currentX = CalculateViewLeft(currentX, cellSize.Width, 
                                            sheetRow.LeftMargin + marginFixedColumns,
                                            sheetDefinition.FixedColumns
                                                ? singleCss[0].ViewId > 0
                                                    ? m_viewOffsetH
                                                    : 0
                                                : leftMarginCentered + m_viewOffsetH);
                                    }

                                    //Correct for rotated views
                                    switch (viewForSheet.Rotation)
                                    {
                                        // A rotated viewport turns about its own centre, so the
                                        // stored centre is shifted by half the view sizes. For
                                        // ViewWidth 2 and ViewHeight 1, code 1 adds 1.5 to X and
                                        // 0.5 to Y, and code 2 subtracts 0.5 from X and adds 1.5
                                        // to Y.
                                        case 1:
                                            viewForSheet.X = viewForSheet.X + 0.5 * (cellSize.ViewWidth + cellSize.ViewHeight);
                                            viewForSheet.Y = viewForSheet.Y + 0.5 * (cellSize.ViewWidth - cellSize.ViewHeight);
                                            break;
                                        case 2:
                                            viewForSheet.X = viewForSheet.X - 0.5 * (cellSize.ViewWidth - cellSize.ViewHeight);
                                            viewForSheet.Y = viewForSheet.Y + 0.5 * (cellSize.ViewWidth + cellSize.ViewHeight);
                                            break;
                                    }

                                    viewForSheet.FixedPosition = rowItem.FixedPosition;

                                    viewSheetRow.Views.Add(viewForSheet);
                                }

                                // Columns advance for every row item, even when its view is
                                // missing, which keeps the numbering in step with GetCellSizes.
                                intCount = columnnumber;
                                columnnumber = intCount + 1;
                            }

                            // Column position and number restart for the next row, while currentY
                            // keeps this row's centre for the next row's step.
                            viewSheetInfo.SheetRows.Add(viewSheetRow);
                            intCount = rownumber;
                            rownumber = intCount + 1;
                            currentX = 0;
                            columnnumber = 0;
                        }
                    }

                    sheets.Add(viewSheetInfo);
                }
            }
            
            // Multi or not multi, that's the question
            if (documentationLayout.SheetLayout.HasMultipleElements)
            {
                // Multi-element layouts are only collected here. They accumulate on this instance
                // across sources and become sheets at the end of CreateSheetsforElements, so this
                // call returns an empty dictionary.
                m_multisheets.AddRange(sheets);
            }
            else
            {
                // Single mode creates this source's sheets immediately, inside one transaction.
                createdSheets = CreateSheets(sheets, documentationLayout);
            }

            return createdSheets;
        }

        /// <summary>
        /// Collects sheets stamped with a documentation code equal to the layout's own code or to
        /// any of its sheet definitions' codes. Sheets without the parameter, or with an empty
        /// value, are skipped. The comparison is case-sensitive.
        /// </summary>
        public List<ViewSheet> GetDocumentationSheets(DocumentationLayout documentationLayout)
        {
            var sheets = new List<ViewSheet>();
            foreach (var element in new FilteredElementCollector(m_document).OfClass(typeof(ViewSheet)).ToElements())
            {
                string layoutCode = ParameterRepository.GetParameterValue(element, "DALRIVIK_Documentation code") as string;
                if (string.IsNullOrEmpty(layoutCode)) continue;
                if (!documentationLayout.Code.Equals(layoutCode))
                    if (
                        documentationLayout.SheetLayout.Sheets.Where(item => item.Code.Equals(layoutCode))
                            .FirstOrDefault() == null) continue;
                sheets.Add(element as ViewSheet);
            }

            return sheets;
        }

        /// <summary>
        /// Returns one height per row: the tallest flowing view in that row, using its width
        /// instead when the item is rotated. Fixed items and items without a prepared view count as
        /// 0, so a row of only such items has height 0. Example: heights 0.3 and 0.5 in row 0 give
        /// 0.5.
        /// </summary>
        private List<double> GetRowHeights(object source, SheetDefinition sheet, List<ViewDataforSheet> createdViews)
        {
            List<double> rowHeights = new List<double>();
            int rownumber = 0;
            foreach (var sheetRow in sheet.SheetRows.Values)
            {
                foreach (var rowItem in sheetRow.RowItems.Values)
                {
                    ViewDataforSheet viewDataforSheet = createdViews.FirstOrDefault(
                        c => c.Source.ToString() == source.ToString() && c.ViewCode == rowItem.Code);
                    double viewHeight = viewDataforSheet != null
                        ? rowItem.Rotation == ViewRotation.None
                            ? viewDataforSheet.ViewHeight
                            : viewDataforSheet.ViewWidth
                        : 0;
                    // The first item of a row creates the entry, and later items can only raise
                    // it.
                    if (rowHeights.Count == rownumber)
                    {
                        rowHeights.Add(viewDataforSheet == null || rowItem.FixedPosition ? 0 : viewHeight);
                    }
                    else
                    {
                        if (rowItem.FixedPosition == false && viewDataforSheet != null)
                            if (rowHeights[rownumber] < viewHeight)
                                rowHeights[rownumber] = viewHeight;
                    }
                }

                rownumber += 1;
            }

            return rowHeights;
        }

        /// <summary>
        /// Returns one width per column index across all rows: the widest flowing view in that
        /// column, with rotated items contributing their height. A later row with more items than
        /// earlier rows appends new columns. Example: row 0 widths 0.4 and 0.2 and row 1 width 0.6
        /// in column 0 give 0.6 and 0.2.
        /// </summary>
        private List<double> GetColumnWidths(object source, SheetDefinition sheet, List<ViewDataforSheet> createdViews)
        {
            List<double> columnWidths = new List<double>();
            int rownumber = 0, columnnumber = 0;
            foreach (var sheetRow in sheet.SheetRows)
            {
                foreach (var rowItem in sheetRow.Value.RowItems.Values)
                {
                    ViewDataforSheet viewDataforSheet = createdViews.FirstOrDefault(
                        c => c.Source.ToString() == source.ToString() && c.ViewCode == rowItem.Code);
                    double viewWidth = viewDataforSheet != null
                        ? rowItem.Rotation == ViewRotation.None
                            ? viewDataforSheet.ViewWidth
                            : viewDataforSheet.ViewHeight
                        : 0;
                    if (columnWidths.Count == columnnumber)
                    {
                        // Only the item that creates a column treats an empty view code as 0.
                        // Later items are checked only for fixed position and a missing view.
                        columnWidths.Add(viewDataforSheet == null || rowItem.FixedPosition ||
                                         string.IsNullOrEmpty(rowItem.Code)
                            ? 0
                            : viewWidth);
                    }
                    else
                    {
                        if (rowItem.FixedPosition == false && viewDataforSheet != null)
                            if (columnWidths[columnnumber] < viewWidth)
                                columnWidths[columnnumber] = viewWidth;
                    }

                    columnnumber += 1;
                }

                rownumber += 1;
                columnnumber = 0;
            }

            return columnWidths;
        }

        /// <summary>
        /// Returns the centre X of the next view. For the first view of a row (viewLeft 0), it is
        /// the outline's left edge plus leftMargin plus viewWidth. Otherwise it is the previous
        /// centre plus viewMargin plus half this width, because the caller has already added the
        /// previous view's other half. A first view with zero width returns 0, so the next view is
        /// again treated as first.
        /// </summary>
        private double CalculateViewLeft(double viewLeft, double viewWidth, double leftMargin, double viewMargin)
        {
            double result = 0;

            leftMargin = leftMargin / ScheduleRepository.FEET_TO_MM; // Convert to feet
            viewMargin = viewMargin / ScheduleRepository.FEET_TO_MM; // Convert to feet

            result = viewLeft;
            if (!viewLeft.Equals(0))
                result += viewMargin + viewWidth / 2;
            else
            {
                // With m_sheetShiftX 2, m_outlineU 3, a margin converting to 0.1 and width 0.5,
                // the result is 0.1 + 2 - 3 + 0.5 = -0.4. After the caller adds 0.25, a next view
                // of width 0.5 with a gap of 0.05 gives -0.15 + 0.05 + 0.25 = 0.15.
                result = viewWidth == 0 ? 0 : leftMargin + m_sheetShiftX - m_outlineU + viewWidth;
            }

            return result;
        }

        /// <summary>
        /// Returns the centre Y of a view hanging below viewTop by subtracting the top margin and
        /// half the height. A viewTop of exactly 0 means the sheet top, so the outline's top edge
        /// (m_outlineV + m_sheetShiftY, which is Max.V) is added first. Example: Max.V 2, a margin
        /// of 0.1 ft and height 0.6 give 2 - 0.1 - 0.3 = 1.6.
        /// </summary>
        private double CalculateViewTop(double viewTop, double viewHeight, double topMargin)
        {
            double result;

            topMargin = topMargin / ScheduleRepository.FEET_TO_MM; //Convert to feet

            result = viewTop - topMargin;
            if (viewTop.Equals(0))
                result += m_outlineV + m_sheetShiftY;
            result -= viewHeight / 2;

            return result;
        }

        /// <summary>
        /// Returns, in mm, the equal gap that centres a row. It takes the outline width minus the
        /// cell widths, both left margins and the view offsets between cells, then divides by the
        /// number of cells plus one. Only cells wider than 0 count. Example: an outline of 2 ft,
        /// cells of 0.5 and 0.5, and zero margins and offset give 1 / 3 ≈ 0.333 ft, which is then
        /// converted back to mm.
        /// </summary>
        private double CalculateCenteredRowMargin(List<CellSize> cells, double leftMargin, bool fixedColumns)
        {
            double totalWidth = 0;
            double nCells = 0;
            leftMargin = leftMargin / ScheduleRepository.FEET_TO_MM;
            foreach (CellSize cell in cells)
            {
                if (cell.Width > 0)
                {
                    totalWidth += cell.Width;
                    nCells++;
                }
            }
            // The offset term uses nCells - 1 gaps, clamped at 0, so a row with no counted cells
            // subtracts nothing.
            var result = m_outlineU - totalWidth - 2 * leftMargin - m_viewOffsetH / ScheduleRepository.FEET_TO_MM *
                    (nCells - 1 < 0 ? 0 : nCells - 1);
            // With fixed columns, the free space is halved instead of being shared among all gaps.
            if (fixedColumns)
                nCells = 1;
            return result / (nCells + 1) * ScheduleRepository.FEET_TO_MM;
        }

        /// <summary>
        /// Builds one CellSize per row item, named R{row}C{column}. Each carries the view id,
        /// viewport type id, element key, main element and bounding box text from the matching
        /// prepared view. Height starts at the row height from GetRowHeights. Width comes from
        /// GetColumnWidths when columns are fixed, and from the view itself otherwise. Rotated
        /// items swap width and height.
        /// </summary>
        private List<CellSize> GetCellSizes(object source, SheetDefinition sheet, List<ViewDataforSheet> createdViews,
            List<double> columnWidths)
        {
            List<CellSize> cellSizes = new List<CellSize>();
            List<double> rowHeights = GetRowHeights(source, sheet, createdViews);
            int rownumber = 0, columnnumber = 0;
            foreach (var sheetRow in sheet.SheetRows.Values)
            {
                foreach (var rowItem in sheetRow.RowItems.Values)
                {
                    ViewDataforSheet viewDataforSheet = createdViews.FirstOrDefault(
                        c => c.Source.ToString() == source.ToString() && c.ViewCode == rowItem.Code);
                    CellSize cellSize = cellSizes.FirstOrDefault(
                        c =>c.Name == $"R{rownumber}C{columnnumber}");
    
                    double viewWidth2 = 0;
                    double viewHeight2 = 0;
                    List<CellSize> multiSectionCellSizes = new List<CellSize>();
                    if (viewDataforSheet != null)
                    {
                        // A prepared view with MultipleSectionViews yields one sub-cell per
                        // section. All sub-cells are sized from the prepared view's own width and
                        // height, but each takes its section's view id, viewport type and keys.
                        // Null sections get id 0 and empty keys.
                        if (viewDataforSheet.MultipleSectionViews == null || 
                            viewDataforSheet.MultipleSectionViews.Count == 0)
                        {
                            viewWidth2 = rowItem.Rotation == ViewRotation.None
                            ? viewDataforSheet.ViewWidth
                            : viewDataforSheet.ViewHeight;
                            viewHeight2 = rowItem.Rotation == ViewRotation.None
                                ? viewDataforSheet.ViewHeight
                                : viewDataforSheet.ViewWidth;
                        }
                        else
                        {
                            foreach (var multipleSection in viewDataforSheet.MultipleSectionViews)
                            {
                                viewWidth2 = rowItem.Rotation == ViewRotation.None
                                    ? viewDataforSheet.ViewWidth
                                    : viewDataforSheet.ViewHeight;
                                viewHeight2 = rowItem.Rotation == ViewRotation.None
                                    ? viewDataforSheet.ViewHeight
                                    : viewDataforSheet.ViewWidth;
                                multiSectionCellSizes.Add(new CellSize
                                {
                                    Name = $"R{rownumber}C{columnnumber}",
                                    ViewId = multipleSection?.ViewId ?? 0,
                                    ViewPortId = multipleSection?.ViewPortId ?? 0,
                                    Height = rowHeights[rownumber],
                                    ViewHeight = viewHeight2,
                                    ViewWidth = viewWidth2,
                                    ElementKey = multipleSection?.ElementKey ?? "",
                                    MainElement = multipleSection?.MainElement,
                                    BoundingBoxText = multipleSection?.BoundingBoxText ?? ""
                                });
                            }
                        }
                    }

                    if (cellSize == null)
                    {
                        cellSize = new CellSize
                        {
                            Name = $"R{rownumber}C{columnnumber}",
                            ViewId = viewDataforSheet?.ViewId ?? 0,
                            ViewPortId = viewDataforSheet?.ViewPortId ?? 0,
                            Height = rowHeights[rownumber],
                            ViewHeight = viewHeight2,
                            ViewWidth = viewWidth2,
                            ElementKey = viewDataforSheet?.ElementKey ?? "",
                            MainElement = viewDataforSheet?.MainElement,
                            BoundingBoxText = viewDataforSheet?.BoundingBoxText ?? "",
                            MultiSections = multiSectionCellSizes
                        };
                        cellSizes.Add(cellSize);
                    }

                    // With fixed columns, each cell takes its column's width and records the spare
                    // space on either side as Margin; for example, column 0.8 and view 0.5 give
                    // Margin 0.15. Sub-cells copy both values. Height stays at the row height.
                    if (sheet.FixedColumns)
                    {
                        cellSize.Width = columnWidths[columnnumber];
                        if (viewDataforSheet != null)
                        {
                            cellSize.Margin =
                                (cellSize.Width - viewWidth2) / 2;
                        }

                        if (cellSize.MultiSections.Count > 0)
                        {
                            foreach (CellSize multiSection in cellSize.MultiSections)
                            {
                                multiSection.Width = cellSize.Width;
                                multiSection.Margin = cellSize.Margin;
                            }
                        }
                    }
                    else
                    {
                        // Without fixed columns, a flowing cell is exactly its view's size. Fixed
                        // or missing views get width 0 and keep the row height. Sub-cells copy
                        // both values.
                        cellSize.Width = viewDataforSheet == null || rowItem.FixedPosition ? 0 : viewWidth2;
                        cellSize.Height = viewDataforSheet == null || rowItem.FixedPosition ? cellSize.Height : viewHeight2;
                        if (cellSize.MultiSections.Count > 0)
                        {
                            foreach (CellSize multiSection in cellSize.MultiSections)
                            {
                                multiSection.Width = cellSize.Width;
                                multiSection.Height = cellSize.Height;
                            }
                        }
                    }

                    // Fixed items keep their real size in FixedWidth and FixedHeight, which the
                    // fixed-position branch in CreateSheetsforElement uses instead of Width and
                    // Height.
                    if (rowItem.FixedPosition && viewDataforSheet != null)
                    {
                        cellSize.FixedWidth = viewWidth2;
                        cellSize.FixedHeight = viewHeight2;
                        if (cellSize.MultiSections.Count > 0)
                        {
                            foreach (CellSize multiSection in cellSize.MultiSections)
                            {
                                multiSection.FixedWidth = cellSize.FixedWidth;
                                multiSection.FixedHeight = cellSize.FixedHeight;
                            }
                        }
                    }

                    columnnumber = columnnumber + 1;
                }

                rownumber = rownumber + 1;
                columnnumber = 0;
            }

            return cellSizes;
        }

        /// <summary>
        /// Measures a title block by creating a sheet with it inside a transaction that is always
        /// rolled back, so no sheet remains. It sets the outline width and height and the shift
        /// values Max.U and Min.V. An id below 1 returns at once and leaves the previous title
        /// block's values in place.
        /// </summary>
        private void SetSheetOutline(int titleBlockId)
        {
            if (titleBlockId < 1) return;

            using (Transaction transaction = new Transaction(m_document, "SheetOutline"))
            {
                transaction.Start();
                // Create a sheet view. 
                var dummySheet = ViewSheet.Create(m_document, new ElementId(titleBlockId));

                // Get the width and height of the current sheet from the bounding box 
                BoundingBoxUV outline = dummySheet.Outline;
                m_outlineU = (outline.Max.U - outline.Min.U);
                m_outlineV = (outline.Max.V - outline.Min.V);
                m_sheetShiftX = outline.Max.U;
                m_sheetShiftY = outline.Min.V;
                transaction.RollBack();
            }
        }

        /// <summary>
        /// Creates all sheets of one source in one transaction, each inside its own
        /// sub-transaction. CreateSheet commits that sub-transaction for a new sheet or rolls it
        /// back when an existing sheet matches. Only sheets with status CreatedNew or AlreadyExists
        /// are returned. Any exception rolls back the whole transaction, is logged, and yields an
        /// empty dictionary.
        /// </summary>
        private Dictionary<ViewSheet, SheetItemStatus> CreateSheets(List<ViewSheetInfo> sheets,
            DocumentationLayout documentationLayout)
        {
            var newsheets = new Dictionary<ViewSheet, SheetItemStatus>();
            using (Transaction transaction = new Transaction(m_document, "MakeSheet"))
            {
                try
                {
                    transaction.Start();

                    m_multiCreated = 1;
                    var createdSheets = new Dictionary<ViewSheet, SheetItemStatus>();
                    using (SubTransaction subTransaction = new SubTransaction(m_document))
                    {
                        subTransaction.Start();
                        // The first sheet is created before the loop, from the first title block.
                        // An empty list fails here and ends in the catch branch.
                        var viewSheet = ViewSheet.Create(m_document, new ElementId(sheets.FirstOrDefault().TitleblockId));

                        foreach (ViewSheetInfo sheetInfo in sheets)
                        {
                            //X and Y are set to 0 and placement is done based on row/column
                            if (subTransaction.HasEnded())
                            {
                                // CreateSheet always ends the sub-transaction, so each later sheet
                                // info starts a new one with a fresh sheet from its own title
                                // block.
                                subTransaction.Start();
                                viewSheet = ViewSheet.Create(m_document, new ElementId(sheetInfo.TitleblockId));
                            }

                            // vs is passed by reference. When an existing sheet matches,
                            // CreateSheet swaps it in, so the dictionary receives the existing
                            // sheet rather than the discarded new one.
                            var status = CreateSheet(documentationLayout, sheetInfo, null, ref viewSheet, 0, 0, subTransaction);
                            if (status == SheetItemStatus.CreatedNew || status == SheetItemStatus.AlreadyExists)
                            {
                                createdSheets.Add(viewSheet, status);
                            }
                        }
                    }
                    transaction.Commit();
                    newsheets = createdSheets;
                }
                catch (Exception ex)
                {
                    LogItems.Add(new LogItem
                    {
                        LogType = ELogType.Error, Description = ex.Message, Exception = ex
                    });
                    transaction.RollBack();
                    newsheets = new Dictionary<ViewSheet, SheetItemStatus>();
                }
            }

            return newsheets;
        }

        /// <summary>
        /// Places several source layouts (view sets) on shared sheets, following the sheet and row
        /// numbers from AnalyzeViewSets. x and y are offsets added to each view position in
        /// CreateSheet. x grows by the set width plus the horizontal set offset, and y grows by the
        /// tallest set seen plus the vertical offset when a new row starts. Errors are handled as
        /// in CreateSheets.
        /// </summary>
        private Dictionary<ViewSheet, SheetItemStatus> CreateMultipleElementSheets(List<ViewSetInfo> viewSets,
            DocumentationLayout documentationLayout)
        {
            var newsheets = new Dictionary<ViewSheet, SheetItemStatus>();
            using (Transaction transaction = new Transaction(m_document, "MakeSheet"))
            {
                try
                {
                    transaction.Start();
                    double x = 0, y = 0, maxHeight = 0;
                    
                    m_multiCreated = 1;
                    var createdSheets = new Dictionary<ViewSheet, SheetItemStatus>();
                    using (SubTransaction subTransaction = new SubTransaction(m_document))
                    {
                        subTransaction.Start();
                        // Sets keep using this sheet; a new sheet comes only from the sheet-number
                        // change below, using the title block of the set that starts it.
                        var viewSheet = ViewSheet.Create(m_document, new ElementId(viewSets.FirstOrDefault().SheetInfo.TitleblockId));

                        int currentSheetNumber = 1;
                        int currentRowNumber = 1;

                        foreach (ViewSetInfo viewset in viewSets)
                        {
                            // After CreateSheet ends the sub-transaction, a new one is opened but
                            // the same sheet is kept, because this method is reached only with
                            // HasMultipleElements set. Each later set then reruns numbering and
                            // naming on that sheet.
                            if (subTransaction.HasEnded())
                            {
                                subTransaction.Start();
                                if (!documentationLayout.SheetLayout.HasMultipleElements) viewSheet = ViewSheet.Create(m_document, new ElementId(viewset.SheetInfo.TitleblockId));
                            }

                            // maxHeight is the running maximum over all sets processed so far in
                            // this call.
                            if (maxHeight < viewset.Height)
                                maxHeight = viewset.Height;

                            // A set with a higher sheet number commits the open sub-transaction.
                            // It then starts a new one with a new sheet and resets x, y and the
                            // row counter.
                            if (currentSheetNumber < viewset.SheetNumber)
                            {
                                subTransaction.Commit();
                                subTransaction.Start();
                                viewSheet = ViewSheet.Create(m_document, new ElementId(viewset.SheetInfo.TitleblockId));
                                m_multiCreated += 1;
                                x = 0;
                                y = 0;
                                currentRowNumber = 1;
                                currentSheetNumber += 1;
                            }

                            // A new row moves y down by maxHeight plus the vertical set offset in
                            // feet, and CreateSheet subtracts y from each view's Y.
                            if((currentRowNumber < viewset.RowNumber))
                            {
                                x = 0;
                                y += maxHeight + (documentationLayout.SheetLayout.ViewSetOffsetVertical / ScheduleRepository.FEET_TO_MM);
                                currentRowNumber += 1;
                            }

                            // The number handed to CreateSheet is the packing sheet number (1, 2,
                            // …), replacing the one assigned during layout.
                            viewset.SheetInfo.SheetNumber = viewset.SheetNumber.ToString();

                            var status = CreateSheet(documentationLayout, viewset.SheetInfo, null, ref viewSheet, x, y, subTransaction);
                            x += viewset.Width + (documentationLayout.SheetLayout.ViewSetOffsetHorizontal / ScheduleRepository.FEET_TO_MM);
                            if (status == SheetItemStatus.CreatedNew || status == SheetItemStatus.AlreadyExists)
                            {
                                // Several sets share one sheet, so the sheet is added only once,
                                // with the status of the first set that reported it.
                                if (!createdSheets.ContainsKey(viewSheet)) createdSheets.Add(viewSheet, status);
                            }
                        }
                    }
                    transaction.Commit();
                    newsheets = createdSheets;
                }
                catch (Exception ex)
                {
                    LogItems.Add(new LogItem
                        { LogType = ELogType.Error, Description = ex.Message, Exception = ex });
                    transaction.RollBack();
                    newsheets = new Dictionary<ViewSheet, SheetItemStatus>();
                }
            }

            return newsheets;
        }

        /// <summary>
        /// Places the views of one sheet info on vs, shifted sX to the right and sY downwards. It
        /// then numbers and names the sheet and looks for an existing sheet with the same
        /// documentation code and element keys. On a match with the same name, the sub-transaction
        /// is rolled back and vs is replaced by the existing sheet. Otherwise the documentation
        /// parameters are written and the sub-transaction is committed.
        /// </summary>
        private SheetItemStatus CreateSheet(DocumentationLayout documentationLayout, ViewSheetInfo sheetInfo,
            Element parameterSourceElement, ref ViewSheet vs, double sX,
            double sY, SubTransaction subTransaction)
        {
            SheetItemStatus sheetStatus = SheetItemStatus.CreatedNew;
            View currentView = null;
            Level level = null;
            // Element keys and bounding box texts are collected in step, one entry per distinct
            // key, so the two joined strings line up.
            List<string> elementKeyList = new List<string>();
            List<string> boundingBoxTextList = new List<string>();
            foreach (var sheetInfoRow in sheetInfo.SheetRows)
            {
                foreach (var viewForSheet in sheetInfoRow.Views)
                {
                    if (viewForSheet.ViewId > 0)
                    {
                        // Schedules are placed directly at the target point and then skipped, so
                        // they never supply the parameter source, level or element keys.
                        if (m_document.GetElement(new ElementId(viewForSheet.ViewId)) is ViewSchedule)
                        {
                            ScheduleSheetInstance.Create(m_document, vs.Id, new ElementId(viewForSheet.ViewId),
                                new XYZ(viewForSheet.X + sX, viewForSheet.Y - sY, 0));
                            continue;
                        }

                        // The parameter source for the number prefix, name and suffixes is the
                        // first view's main element when one is given. Otherwise it is the first
                        // placed view that is neither a schedule nor a legend.
                        if (parameterSourceElement == null && viewForSheet.MainElement != null)
                            parameterSourceElement = viewForSheet.MainElement as Element;

                        if (m_document.GetElement(new ElementId(viewForSheet.ViewId)) is View3D view3D)
                        {
                            if (parameterSourceElement == null) parameterSourceElement = view3D;
                            if (currentView == null) currentView = view3D;
                            // The 3D crop box is switched off while the viewport is created.
                            // Afterwards, both CropBoxActive and CropBoxVisible are set from the
                            // visibility value read here.
                            bool cropBoxVisible = view3D.CropBoxVisible;
                            view3D.CropBoxVisible = false;
                            view3D.CropBoxActive = false;
                            Viewport viewport = null;
                            // A view that cannot be added, for instance because it already sits on
                            // another sheet, is duplicated with detailing and the copy is placed.
                            // The branch below updates viewForSheet.ViewId to the copy.
                            if (Viewport.CanAddViewToSheet(m_document, vs.Id, view3D.Id)) 
                                viewport = Viewport.Create(m_document, vs.Id, new ElementId(viewForSheet.ViewId),
                                new XYZ(viewForSheet.X + sX, viewForSheet.Y - sY, 0));
                            else
                            {
                                ElementId id = view3D.Duplicate(ViewDuplicateOption.WithDetailing);
                                var duplicatedView = m_document.GetElement(id) as View;
                                // The copy's name is the source name with ".{old id}" replaced by
                                // ".{new id}". For example, "Iso.1234" becomes "Iso.5678" when the
                                // copy gets id 5678.
                                duplicatedView.Name = view3D.Name.Replace($".{view3D.Id.IntegerValue}", $".{duplicatedView.Id.IntegerValue}");
                                viewForSheet.ViewId = duplicatedView.Id.IntegerValue;
                                viewport = Viewport.Create(m_document, vs.Id, duplicatedView.Id,
                                    new XYZ(viewForSheet.X + sX, viewForSheet.Y - sY, 0));
                            }

                            // A positive ViewPortId switches the new viewport to that viewport
                            // type.
                            if (viewport != null && viewForSheet.ViewPortId > 0)
                                viewport.ChangeTypeId(new ElementId(viewForSheet.ViewPortId));

                            view3D.CropBoxActive = cropBoxVisible;
                            view3D.CropBoxVisible = cropBoxVisible;
                            if (!elementKeyList.Contains(viewForSheet.ElementKey))
                            {
                                elementKeyList.Add(viewForSheet.ElementKey);
                                boundingBoxTextList.Add(viewForSheet.BoundingBoxText);
                            }
                        }
                        else
                        {
                            View view = m_document.GetElement(new ElementId(viewForSheet.ViewId)) as View;
                            if (view == null) continue;
                            // Legends are placed only when Revit allows it and are never
                            // duplicated. Like schedules, they do not feed the parameter source,
                            // level or element keys.
                            if (view.ViewType == ViewType.Legend)
                            {
                                if (Viewport.CanAddViewToSheet(m_document, vs.Id, new ElementId(viewForSheet.ViewId)))
                                {
                                    var legendViewport = Viewport.Create(m_document, vs.Id, new ElementId(viewForSheet.ViewId),
                                        new XYZ(viewForSheet.X + sX, viewForSheet.Y - sY, 0));
                                    if (legendViewport != null && viewForSheet.ViewPortId > 0)
                                        legendViewport.ChangeTypeId(new ElementId(viewForSheet.ViewPortId));
                                }
                                continue;
                            }

                            if (parameterSourceElement == null) parameterSourceElement = view;
                            if (currentView == null) currentView = view;

                            // The sheet level is the generating level of the first such view. It
                            // is used for naming and for matching existing sheets.
                            if (level == null && view != null) level = view.GenLevel;

                            var vr = new ViewRepository(m_document, GalritraResourceManager.Language);
                            Dictionary<string, string> dict = new Dictionary<string, string>();
                            ElementId viewPrimaryId = null;
                            // For dependent views, visibility is taken from and restored on the
                            // primary view. GetPrimaryViewId yields the invalid id (-1) for views
                            // that are not dependent.
                            if (view != null) viewPrimaryId = view.GetPrimaryViewId();
                            View primaryView = null;
                            Viewport viewport = null;
                            // vr.SetVisibility is called before the viewport exists, and its
                            // returned dictionary is passed to the other SetVisibility overload
                            // after the move, so the two calls bracket placement.
                            if (Viewport.CanAddViewToSheet(m_document, vs.Id, view.Id))
                            {
                                if (viewPrimaryId.IntegerValue == -1)
                                    dict = vr.SetVisibility(view, "");
                                else
                                {
                                    primaryView = m_document.GetElement(viewPrimaryId) as View;
                                    dict = vr.SetVisibility(primaryView, "");
                                }

                                // New viewports are created at the origin and then moved by the
                                // target offset, so their final centre is the computed position
                                // plus sX and minus sY.
                                viewport = Viewport.Create(m_document, vs.Id, new ElementId(viewForSheet.ViewId),
                                    new XYZ(0, 0, 0));

                            }
                            else
                            {
                                // When the view can be neither added nor duplicated, no viewport
                                // is made, but its element key is still recorded below.
                                if (view.CanViewBeDuplicated(ViewDuplicateOption.WithDetailing))
                                {
                                    ElementId id = view.Duplicate(ViewDuplicateOption.WithDetailing);
                                    var duplicatedView = m_document.GetElement(id) as View;
                                    duplicatedView.Name = view.Name.Replace($".{view.Id.IntegerValue}", $".{duplicatedView.Id.IntegerValue}");
                                    // The copy keeps the source's template through its
                                    // VIEW_TEMPLATE parameter. Without a template, the source
                                    // view's settings are applied as template parameters.
                                    if (view.ViewTemplateId != ElementId.InvalidElementId)
                                    {
                                        ParameterRepository.SetParamValue(duplicatedView,
                                            RevitBuiltInParameter.VIEW_TEMPLATE, view.ViewTemplateId);
                                    }
                                    else duplicatedView.ApplyViewTemplateParameters(view);
                                    viewForSheet.ViewId = duplicatedView.Id.IntegerValue;
                                    view = duplicatedView;
                                    viewPrimaryId = view.GetPrimaryViewId(); //valid for views with dependents
                                    if (viewPrimaryId.IntegerValue == -1)
                                        dict = vr.SetVisibility(view, "");
                                    else
                                    {
                                        primaryView = m_document.GetElement(viewPrimaryId) as View;
                                        dict = vr.SetVisibility(primaryView, "");
                                    }
                                    viewport = Viewport.Create(m_document, vs.Id, duplicatedView.Id,
                                        new XYZ(0, 0, 0));

                                }
                            }

                            if (viewport != null && viewForSheet.ViewPortId > 0) 
                                viewport.ChangeTypeId(new ElementId(viewForSheet.ViewPortId));
                            // The rotation code set during layout chooses the viewport rotation,
                            // and any other value resets it to None.
                            if (viewport != null)
                                switch (viewForSheet.Rotation)
                                {
                                    case 1:
                                        viewport.Rotation = ViewportRotation.Counterclockwise;
                                        break;
                                    case 2:
                                        viewport.Rotation = ViewportRotation.Clockwise;
                                        break;
                                    default:
                                        viewport.Rotation = ViewportRotation.None;
                                        break;
                                }

                            // Both branches move the viewport the same way and differ only in
                            // which view gets its visibility restored.
                            if (viewport != null && viewPrimaryId.IntegerValue == -1)
                            {
                                ElementTransformUtils.MoveElement(m_document, viewport.Id,
                                    new XYZ(viewForSheet.X + sX, viewForSheet.Y - sY, 0));
                                vr.SetVisibility(view, dict, "");
                            }
                            else if (viewport != null)
                            {
                                ElementTransformUtils.MoveElement(m_document, viewport.Id,
                                    new XYZ(viewForSheet.X + sX, viewForSheet.Y - sY, 0));
                                vr.SetVisibility(primaryView, dict, "");
                            }

                            if (!elementKeyList.Contains(viewForSheet.ElementKey))
                            {
                                elementKeyList.Add(viewForSheet.ElementKey);
                                boundingBoxTextList.Add(viewForSheet.BoundingBoxText);
                            }
                        }
                    }
                }
            }

            string value = string.Empty;

            // A prefix in square brackets names a parameter whose value on the parameter source
            // becomes the prefix; for example, "[Mark]" reads parameter "Mark". The first and last
            // characters are cut off whatever they are. Without a parameter source, the bracketed
            // text itself is used.
            if (documentationLayout.SheetLayout.NumberPrefix.StartsWith("[") && parameterSourceElement != null)
            {
                string prefixParameter = documentationLayout.SheetLayout.NumberPrefix.Substring(1,
                    documentationLayout.SheetLayout.NumberPrefix.Length - 2);
                value = ParameterRepository.GetParameterValue(parameterSourceElement, prefixParameter) as string;
            }
            else value = documentationLayout.SheetLayout.NumberPrefix;

            try
            {
                string pNumber = sheetInfo.SheetNumber;
                // The full number is the prefix, the literal "%%" and the running number, passed
                // through ReplaceIllegalChars with the listed characters.
                string fullSheetNumber = $"{value}%%{pNumber}".ReplaceIllegalChars(":\\{}[]|;<>?`~");
                // While another sheet uses the number, it moves to the next value from
                // GetNextHigherValue. SheetNumberExists ignores the sheet being numbered, so that
                // sheet is never counted as a clash.
                while (SheetNumberExists(vs, fullSheetNumber))
                {
                    pNumber = pNumber.GetNextHigherValue(false);
                    fullSheetNumber = $"{value}%%{pNumber}".ReplaceIllegalChars(":\\{}[]|;<>?`~");
                }

                vs.SheetNumber = fullSheetNumber;
            }
            catch (Autodesk.Revit.Exceptions.ArgumentException ex)
            {
                LogItems.Add(new LogItem
                {
                    LogType = ELogType.Error, Description = ex.Message, Exception = ex
                });
                // A rejected number is logged and also shown in a modal message box, which halts
                // the run until it is dismissed. The sheet keeps its previous number and naming
                // continues.
                MessageBox.Show(ex.Message);
            }

            try
            {
                // Naming failures are only logged, so the sheet keeps its current name.
                vs.Name = Helpers.GetQualifiedName(documentationLayout.SheetLayout.SheetNameSyntax, parameterSourceElement,
                    currentView, level, sheetInfo, true);

            }
            catch (Exception ex)
            {
                LogItems.Add(new LogItem
                {
                    LogType = ELogType.Error, Description = ex.Message, Exception = ex
                });
            }

            // Element keys are joined with '|' in order of first placement.
            // GetExistingSheetsForDefinition compares this exact string, so the same keys in a
            // different order do not match.
            string elementKeys =
                elementKeyList.Count > 0 ? elementKeyList.Aggregate((s1, s2) => $"{s1}|{s2}") : string.Empty;
            List<ViewSheet> existingSheets = GetExistingSheetsForDefinition(vs, sheetInfo.SheetCode, elementKeys);

            bool hasExistingSheet = false;
            if (existingSheets.Count > 0)
            {
                foreach (ViewSheet existingSheet in existingSheets)
                {
                    // A candidate is skipped only when both it and this sheet have a level and the
                    // two level ids differ.
                    var dalrivikLevelId = ParameterRepository.GetParameterValue(existingSheet, "DALRIVIK_Documentation level") as string;
                    if (dalrivikLevelId != null && level != null)
                    {
                        if (dalrivikLevelId != level.Id.IntegerValue.ToString()) continue;
                    }

                    // Names must match exactly. If several candidates match, the last one wins.
                    if (existingSheet.Name.Equals(vs.Name))
                    {
                        // VS already exists and is not a new sheet.
                        sheetStatus = SheetItemStatus.AlreadyExists;

                        string status =
                            ParameterRepository.GetParameterValue(existingSheet, "DALRIVIK_Document status") as string;
                        // The stored status text refines the result: "Revise" gives Revised and
                        // "Obsolete" gives Obsolete. CreateSheets and CreateMultipleElementSheets
                        // leave both out of their result dictionaries.
                        if (status.Equals("Revise")) sheetStatus = SheetItemStatus.Revised;
                        else if (status.Equals("Obsolete")) sheetStatus = SheetItemStatus.Obsolete;

                        vs = existingSheet;
                        hasExistingSheet = true;
                    }
                }
            }

            // A new sheet is stamped with bounding box texts, element keys, status "Up to Date", a
            // cleared user-updated flag, its code and its level. GetExistingSheetsForDefinition,
            // GetDocumentationSheets and GetSheetsWithStatus later filter on these values.
            if (!hasExistingSheet)
            {
                // New sheet, create everything
                if (boundingBoxTextList.Count > 0)
                    ParameterRepository.SetParamValue(vs, "DALRIVIK_Document Bounding Box",
                        boundingBoxTextList.Aggregate((s1, s2) => $"{s1}|{s2}"));

                if (elementKeyList.Count > 0)
                    ParameterRepository.SetParamValue(vs, "DALRIVIK_Document ID", elementKeys);

                ParameterRepository.SetParamValue(vs, "DALRIVIK_Document status", "Up to Date");
                ParameterRepository.SetParamValue(vs, "DALRIVIK_Documentation updated by user", false);
                ParameterRepository.SetParamValue(vs, "DALRIVIK_Documentation code", sheetInfo.SheetCode);
                if (level != null)
                    ParameterRepository.SetParamValue(vs, "DALRIVIK_Documentation level",
                        level.Id.IntegerValue.ToString());

                if (parameterSourceElement != null)
                {
                    // The name suffix parameters copy the values of the layout's configured
                    // parameters from the parameter source.
                    ParameterRepository.SetParamValue(vs, "DALRIVIK Sheet Namesuffix 1",
                        ParameterRepository.GetParameterValue(parameterSourceElement,
                            documentationLayout.SheetLayout.NameSuffix1Parameter));
                    ParameterRepository.SetParamValue(vs, "DALRIVIK Sheet Namesuffix 2",
                        ParameterRepository.GetParameterValue(parameterSourceElement,
                            documentationLayout.SheetLayout.NameSuffix2Parameter));
                }

                // Committing keeps the new sheet and its viewports. The rollback for an existing
                // match undoes them, including any duplicated views and renaming, while vs already
                // points at the existing sheet.
                subTransaction.Commit();
            }
            else subTransaction.RollBack();

            return sheetStatus;
        }



        /// <summary>
        /// Finds other sheets whose documentation code and element key parameters equal the given
        /// strings, compared case-insensitively. Parameter ids are taken from currentSheet, so
        /// without a code parameter on it nothing is found, and without a key parameter only the
        /// code is compared. An empty code or key returns an empty list.
        /// </summary>
        private List<ViewSheet> GetExistingSheetsForDefinition(ViewSheet currentSheet, string sheetCode,
            string elementKey)
        {
            var sheets = new List<ViewSheet>();
            if (string.IsNullOrEmpty(sheetCode) || string.IsNullOrEmpty(elementKey)) return sheets;

            var collector = new FilteredElementCollector(m_document).OfClass(typeof(ViewSheet));
            Parameter codeParameter = ParameterRepository.GetParameter(currentSheet, "DALRIVIK_Documentation code");
            ElementParameterFilter epFilter;
            if (codeParameter != null)
            {
                epFilter = new ElementParameterFilter(
                    new FilterStringRule(new ParameterValueProvider(codeParameter.Id),
                        new FilterStringEquals(), sheetCode, false));
                collector.WherePasses(epFilter);

                Parameter keyParameter = ParameterRepository.GetParameter(currentSheet, "DALRIVIK_Document ID");
                if (keyParameter != null)
                {
                    epFilter = new ElementParameterFilter(
                        new FilterStringRule(new ParameterValueProvider(keyParameter.Id),
                            new FilterStringEquals(), elementKey, false));
                    collector.WherePasses(epFilter);
                }

                foreach (var sheet in collector.ToElements())
                {
                    // The sheet being built is excluded by id.
                    if (sheet.Id != currentSheet.Id) sheets.Add(sheet as ViewSheet);
                }
            }

            return sheets;
        }

        /// <summary>
        /// Returns sheets whose document status equals the given text, compared case-insensitively.
        /// With checkUpdatedByUser, only sheets whose user-updated flag has integer value 1 are
        /// kept. Parameter ids come from the first sheet found, so a document without sheets, or
        /// whose first sheet lacks the status parameter, returns an empty list.
        /// </summary>
        public List<ViewSheet> GetSheetsWithStatus(string status, bool checkUpdatedByUser)
        {
            var sheets = new List<ViewSheet>();
            if (string.IsNullOrEmpty(status)) return sheets;

            var collector = new FilteredElementCollector(m_document).OfClass(typeof(ViewSheet));
            var viewsheet = collector.FirstOrDefault() as ViewSheet;
            if (viewsheet == null) return sheets;
            Parameter statusParameter = ParameterRepository.GetParameter(viewsheet, "DALRIVIK_Document status");
            ElementParameterFilter epFilter;
            if (statusParameter != null)
            {
                epFilter = new ElementParameterFilter(
                    new FilterStringRule(new ParameterValueProvider(statusParameter.Id),
                        new FilterStringEquals(), status, false));
                collector.WherePasses(epFilter);

                // Extra check for sheet updated by user
                if (checkUpdatedByUser)
                {
                    Parameter userParameter = ParameterRepository.GetParameter(viewsheet, "DALRIVIK_Documentation updated by user");
                    if (userParameter != null)
                    {
                        epFilter = new ElementParameterFilter(
                            new FilterIntegerRule(new ParameterValueProvider(userParameter.Id),
                                new FilterNumericEquals(), 1)
                        );
                        collector.WherePasses(epFilter);
                    }
                }

                foreach (var sheet in collector.ToElements())
                {
                    sheets.Add(sheet as ViewSheet);
                }
            }

            return sheets;
        }

        /// <summary>
        /// Checks whether any other sheet in the same document already uses the number. The
        /// comparison is ordinal and case-sensitive, and a null sheet gives false.
        /// </summary>
        public static bool SheetNumberExists(ViewSheet currentViewsheet, string sheetNumber)
        {
            bool sheetNumberExists = false;
            if (currentViewsheet == null) return sheetNumberExists;

            using (var collector = new FilteredElementCollector(currentViewsheet.Document))
            {
                foreach (var sheet in collector.OfClass(typeof(ViewSheet)).WhereElementIsNotElementType().ToElements())
                {
                    if (sheet is ViewSheet csheet && !csheet.Id.Equals(currentViewsheet.Id) &&
                        csheet.SheetNumber == sheetNumber)
                    {
                        sheetNumberExists = true;
                        break;
                    }
                }
            }

            return sheetNumberExists;
        }

        /// <summary>
        /// Measures the block that a sheet info's views occupy. Views with id 0 are ignored. Block
        /// height sums the row heights, the vertical offsets between rows and the top margins.
        /// Block width is the widest row plus the left margin.
        /// </summary>
        private OverflowResult CheckBlockDimensions(ViewSheetInfo sheetInfo, SheetLayout layout)
        {
            int lastrow = 0;
            int lastcolumn = 0;
            var result = new OverflowResult();
            double intBlockWidth = 0;
            double intBlockHeight = 0;
            foreach (ViewSheetRow sheetrow in sheetInfo.SheetRows)
            {
                double rowWidth = 0;
                double rowHeight = 0;
                double startingpoint = 0;
                double endpoint = 0;
                double topmost = 0;
                double bottommost = 0;
                foreach (ViewForSheet viewOnSheet in sheetrow.Views)
                {
                    // startingpoint equals endpoint only before the first real view, so only that
                    // view sets the left edge. Each later real view whose right edge lies past it
                    // sets the right edge. Example: views at X 1 and 4, both of width 2, give a
                    // span from 0 to 5, width 5.
                    if (startingpoint == endpoint && viewOnSheet.ViewId != 0) startingpoint = viewOnSheet.X - 0.5 * viewOnSheet.Width;
                    if (startingpoint < viewOnSheet.X + 0.5 * viewOnSheet.Width && viewOnSheet.ViewId != 0) endpoint = viewOnSheet.X + 0.5 * viewOnSheet.Width;
                    // The vertical extent follows the same scheme: bottommost is set from Y + H/2
                    // of the first real view, and topmost from Y - H/2 of later views below it.
                    if (topmost == bottommost && viewOnSheet.ViewId != 0) bottommost = viewOnSheet.Y + 0.5 * viewOnSheet.Height;
                    if (bottommost > viewOnSheet.Y - 0.5 * viewOnSheet.Height && viewOnSheet.ViewId != 0) topmost = viewOnSheet.Y - 0.5 * viewOnSheet.Height;
                    if (rowWidth < endpoint - startingpoint) rowWidth = endpoint - startingpoint;
                    if (rowHeight < bottommost - topmost) rowHeight = bottommost - topmost;
                    lastcolumn += 1;
                }

                // Rows without real views add neither height nor offset.
                if (rowHeight != 0) intBlockHeight += rowHeight + layout.ViewOffsetVertical / ScheduleRepository.FEET_TO_MM;
                // The left margin is added once, to whichever row is widest so far.
                if (intBlockWidth < rowWidth) intBlockWidth = rowWidth + layout.MarginLeft / ScheduleRepository.FEET_TO_MM;
                lastcolumn = 0;
                lastrow += 1;
            }
            // One trailing vertical offset is removed, leaving offsets only between rows.
            intBlockHeight -= layout.ViewOffsetVertical / ScheduleRepository.FEET_TO_MM;
            // The extra top margin comes from the row keyed 1 in the layout's first sheet
            // definition, whichever sheet this info belongs to.
            intBlockHeight += (layout.MarginTop + layout.Sheets.FirstOrDefault().SheetRows[1].TopMargin) / ScheduleRepository.FEET_TO_MM;

            result.BlockWidth = intBlockWidth;
            result.BlockHeight = intBlockHeight;
            return result;
        }

        /// <summary>
        /// Assigns each stored layout a sheet and row number by packing blocks left to right in
        /// name order. x tracks the right edge of the current row and y the top of the current row,
        /// in sheet feet. They are compared against 0, against -TitleBlockWidth and against
        /// TitleBlockHeight, both converted from mm, to decide whether a block continues the row,
        /// opens a new row or starts a new sheet.
        /// </summary>
        private List<ViewSetInfo> AnalyzeViewSets(List<ViewSheetInfo> sheets, DocumentationLayout documentationLayout)
        {
            var viewSetInfos = new List<ViewSetInfo>();

            // Ordering by ObjectName makes placement follow the source names, whatever order the
            // sources were processed in.
            foreach (ViewSheetInfo sheet in sheets.OrderBy(s => s.ObjectName))
            {
                var overflow = CheckBlockDimensions(sheet, documentationLayout.SheetLayout);
                viewSetInfos.Add(new ViewSetInfo()
                {
                    SheetInfo = sheet,
                    Width = overflow.BlockWidth,
                    Height = overflow.BlockHeight
                });
            }

            // Outline values come from the first stored layout's title block and are used for
            // every sheet. An empty list throws here.
            SetSheetOutline(sheets.FirstOrDefault().TitleblockId);
            double x = -m_outlineU + m_sheetShiftX;
            double y = +m_outlineV + m_sheetShiftY;
            double maxHeight = 0;
            int sheetNumber = 1;
            int rowNumber = 1;

            // The title block width is negated, so the band between titleblockW and 0 lies left of
            // x = 0.
            double titleblockW = -documentationLayout.SheetLayout.TitleBlockWidth / ScheduleRepository.FEET_TO_MM;
            double titleblockH = documentationLayout.SheetLayout.TitleBlockHeight / ScheduleRepository.FEET_TO_MM;

            foreach (var viewSetInfo in viewSetInfos)
            {
                if (maxHeight < viewSetInfo.Height) maxHeight = viewSetInfo.Height;
                // A block stays in the row when its new right edge is left of titleblockW and the
                // row bottom stays above 0. It also stays when the right edge falls between
                // titleblockW and 0 and the row bottom stays above titleblockH. The first block is
                // always placed. Example: x -1.1, width 0.8, offset 0.1 and titleblockW -0.5 give
                // -0.2, so the bottom must stay above titleblockH.
                if (x + viewSetInfo.Width + (documentationLayout.SheetLayout.ViewSetOffsetHorizontal / ScheduleRepository.FEET_TO_MM) < titleblockW && y - maxHeight - (documentationLayout.SheetLayout.ViewSetOffsetVertical / ScheduleRepository.FEET_TO_MM) > 0
                    || x + viewSetInfo.Width + (documentationLayout.SheetLayout.ViewSetOffsetHorizontal / ScheduleRepository.FEET_TO_MM) > titleblockW && x + viewSetInfo.Width + (documentationLayout.SheetLayout.ViewSetOffsetHorizontal / ScheduleRepository.FEET_TO_MM) < 0
                     && y - maxHeight - (documentationLayout.SheetLayout.ViewSetOffsetVertical / ScheduleRepository.FEET_TO_MM) > titleblockH || viewSetInfo == viewSetInfos.First())
                {
                    x += viewSetInfo.Width + (documentationLayout.SheetLayout.ViewSetOffsetHorizontal / ScheduleRepository.FEET_TO_MM);
                }
                else if (x + viewSetInfo.Width + (documentationLayout.SheetLayout.ViewSetOffsetHorizontal / ScheduleRepository.FEET_TO_MM) > 0
                    && y - 2 * maxHeight - (documentationLayout.SheetLayout.ViewSetOffsetVertical / ScheduleRepository.FEET_TO_MM) > 0
                    || x + viewSetInfo.Width + (documentationLayout.SheetLayout.ViewSetOffsetHorizontal / ScheduleRepository.FEET_TO_MM) > titleblockW && x + viewSetInfo.Width + (documentationLayout.SheetLayout.ViewSetOffsetHorizontal / ScheduleRepository.FEET_TO_MM) < 0
                     && y - 2 * maxHeight - (documentationLayout.SheetLayout.ViewSetOffsetVertical / ScheduleRepository.FEET_TO_MM) > 0
                     && y - maxHeight - (documentationLayout.SheetLayout.ViewSetOffsetVertical / ScheduleRepository.FEET_TO_MM) < titleblockH)
                {
                    // Otherwise a new row opens if y - 2·maxHeight - offset stays above 0, either
                    // when the right edge passes 0 or, inside the title block band, when the
                    // current row bottom is already below titleblockH. y drops by maxHeight plus
                    // the vertical offset, and x restarts after this block.
                    y = y - maxHeight - (documentationLayout.SheetLayout.ViewSetOffsetVertical / ScheduleRepository.FEET_TO_MM);
                    x = -m_outlineU + m_sheetShiftX;
                    x += viewSetInfo.Width + (documentationLayout.SheetLayout.ViewSetOffsetHorizontal / ScheduleRepository.FEET_TO_MM);
                    maxHeight = viewSetInfo.Height;
                    rowNumber += 1;
                }
                else
                {
                    // Anything else starts a new sheet: x and y return to the outline's corner,
                    // this block takes the first slot, and maxHeight resets to 0.
                    x = -m_outlineU + m_sheetShiftX;
                    y = +m_outlineV + m_sheetShiftY;
                    x += viewSetInfo.Width + (documentationLayout.SheetLayout.ViewSetOffsetHorizontal / ScheduleRepository.FEET_TO_MM);
                    maxHeight = 0;
                    sheetNumber += 1;
                    rowNumber = 1;
                }

                // CreateMultipleElementSheets relies on these numbers rising in list order,
                // because it only compares them with its running counters.
                viewSetInfo.SheetNumber = sheetNumber;
                viewSetInfo.RowNumber = rowNumber;
            }

            return viewSetInfos;
        }

        /// <summary>
        /// Estimates the on-sheet width and height of a 3D section box using 45° and 30° projection
        /// terms, in model units before scaling. Example: a 2 × 2 × 2 box gives dX = dY ≈ 1.414,
        /// width ≈ 2.828 and height ≈ 0.816 + 1.732 + 0.816 ≈ 3.364.
        /// </summary>
        private UV GetUV(BoundingBoxXYZ boundingBox)
        {
            var dX = (boundingBox.Max.X - boundingBox.Min.X) / Math.Sqrt(2);
            var dY = (boundingBox.Max.Y - boundingBox.Min.Y) / Math.Sqrt(2);

            var width = dX + dY;
            var height = dY * Math.Tan(Math.PI / 6) + (boundingBox.Max.Z - boundingBox.Min.Z) * Math.Cos(Math.PI / 6) +
                         dX * Math.Tan(Math.PI / 6);

            return new UV(width, height);
        }

        /// <summary>
        /// Returns the centre of a bounding box as the average of its two corners.
        /// </summary>
        private XYZ GetMidPoint(BoundingBoxXYZ bBox)
        {
            return 0.5 * (bBox.Max + bBox.Min);
        }

    }
}
