/*
 * Holds the layout data for placing views on sheets: a ViewSheetInfo owns a list of ViewSheetRow
 * objects, each of which owns a list of ViewForSheet placements with position, size, rotation and
 * viewport identifiers. ViewSetInfo pairs a sheet and row number with a width, height and sheet,
 * and OverflowResult carries a text with the size of the block it takes up. The CloneValues
 * methods chain from sheet to row to view, so a cloned sheet gets its own row and view lists that
 * can be changed without altering the source.
 */
using System.Collections.Generic;

namespace RalneFen.Definitions.Documentation
{
    public class OverflowResult
    {
        public string ResultText { get; set; }
        public double BlockHeight { get; set; }
        public double BlockWidth { get; set; }

        /// <summary>
        /// Starts with empty text and a zero-sized block, so a fresh result has a non-null
        /// ResultText.
        /// </summary>
        public OverflowResult()
        {
            this.ResultText = string.Empty;
            this.BlockHeight = 0;
            this.BlockWidth = 0;
        }
    }

    public class ViewForSheet
    {
        public int ViewPortId { get; set; }
        public int Rotation { get; set; }
        public int ViewId { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public string ElementKey { get; set; }
        public object MainElement { get; set; }
        public string BoundingBoxText { get; set; }
        public bool FixedPosition { get; set; }
        public bool IsMultiView { get; set; }

        public ViewForSheet CloneValues()
        {
            // MemberwiseClone copies each property as it stands, so numbers, flags and strings are
            // independent afterwards, but MainElement still refers to the same object as the
            // original.
            return this.MemberwiseClone() as ViewForSheet;
        }
    }

    public class ViewSetInfo
    {
        public int SheetNumber { get; set; }
        public int RowNumber { get; set; }
        public ViewSheetInfo SheetInfo { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class ViewSheetInfo
    {
        public int TitleblockId { get; set; }
        public string Title { get; set; }
        public string ObjectName { get; set; }
        public string SheetNumber { get; set; }
        public string SheetCode { get; set; }
        public string SheetCodeOfOrigin { get; set; }
        public List<ViewSheetRow> SheetRows { get; set; }

        public ViewSheetInfo()
        {
            this.SheetRows = new List<ViewSheetRow>();
        }

        public ViewSheetInfo CloneValues() {
            ViewSheetInfo vsi = this.MemberwiseClone() as ViewSheetInfo;
            // The list is replaced because MemberwiseClone would leave both sheets sharing one
            // SheetRows list; each row is then cloned so its Views list is separate as well.
            vsi.SheetRows = new List<ViewSheetRow>();
            foreach(ViewSheetRow vsr in this.SheetRows) {
                vsi.SheetRows.Add(vsr.CloneValues());
            }
            return vsi;
        }
    }

    public class ViewSheetRow
    {
        public int RowNumber { get; set; }
        public List<ViewForSheet> Views { get; set; }

        public ViewSheetRow()
        {
            this.Views = new List<ViewForSheet>();
        }

        public ViewSheetRow CloneValues()
        {
            ViewSheetRow vsr = this.MemberwiseClone() as ViewSheetRow;
            // Same pattern as the sheet: a fresh list of cloned views, so moving a view on the
            // copy, say X from 10 to 20, leaves the source view at 10.
            vsr.Views = new List<ViewForSheet>();
            foreach (ViewForSheet vfs in this.Views)
            {
                vsr.Views.Add(vfs.CloneValues());
            }
            return vsr;
        }
    }

    
}
