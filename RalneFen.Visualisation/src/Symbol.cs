/*
 * Symbol builds the Revit family content for a part from the drawing or family files listed on the
 * part's catalog blocks. VisualBase.Make3d calls Compose1d, Compose2d and Compose3d on one
 * composer, choosing the detail levels by its visualisation mode. Here Compose1d adds the coarse
 * drawing blocks, Compose2d adds nothing and reports medium as not visualised, and Compose3d adds
 * the .dwg or .rfa files that exist on disk. BlockName is computed once from the blocks' drawing
 * names and then cached, unless SetBlockName fixes it first. That cached name is also the base of
 * the family name built by VisualBase.GetFamilyName.
 */
using System;
using System.IO;
using Obsatia.Technics.Catalog;
using GARDENIA.Flexline.XData;
using Autodesk.Revit.DB;
using RalneFen.Util;

namespace RalneFen.Visualisation
{
    public class Symbol : VisualBase
    {
        #region private variables

        /// <summary>
        /// Default folder is the "Symbols" subfolder of the global temp path; it can be replaced
        /// through Path.
        /// </summary>
        private string m_path = System.IO.Path.Combine(RalneFen.General.Global.tempPath, "Symbols");
        /// <summary>
        /// Cache for BlockName. An empty value means "not computed yet", so the getter rebuilds the
        /// name on its next read.
        /// </summary>
        private string m_blockName = string.Empty;

        #endregion

        #region public properties

        public string Path
        {
            get { return m_path; }
            set { m_path = value; }
        }

        #endregion

        #region protected overridden properties
        
        protected override string BlockName
        {
            get
            {
                // The name is built only once. A name from SetBlockName or from an earlier read is
                // returned as is.
                if (string.IsNullOrEmpty(m_blockName))
                {
                    BlockNameBuilder blockNameBuilder = new BlockNameBuilder("Symbol");
                    string blockName = "";
                    if (Part != null)
                    {
                        // Each block with a non-empty drawing name adds that name to the builder,
                        // which was started with "Symbol". Its Name then combines all of them,
                        // e.g. for two blocks with drawing names "A" and "B".
                        foreach (Block block in Part.GetBlocks())
                        {
                            if (block.DwgName != "")
                            {
                                blockNameBuilder.Add(block.DwgName);

                                // A part with a single custom block uses the block code as its
                                // name and freezes it through NoChangeBlockName. GetFamilyName
                                // then appends no connector block names.
                                if (block.IsCustomBlock && Part.GetBlocks().Count == 1)
                                {
                                    blockName = block.Code;
                                    NoChangeBlockName = true;
                                }
                            }
                        }
                    }

                    // Without a custom block, the builder's combined name is used. With no part or
                    // no named blocks, that is the builder's name for "Symbol" alone.
                    if (string.IsNullOrEmpty(blockName))
                    {
                        blockName = blockNameBuilder.Name;
                    }

                    m_blockName = blockName;
                }

                return m_blockName;
            }
        }

        protected override string TemplateName
        {
            get { return "Metric Mechanical Equipment"; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Sets the name directly and freezes it. A non-empty name survives later BlockName reads,
        /// while an empty one is rebuilt on the next read.
        /// </summary>
        public void SetBlockName(string blockName)
        {
            this.m_blockName = blockName;
            this.NoChangeBlockName = true;
        }

        #endregion

        #region protected overridden methods

        /// <summary>
        /// Make3d calls this at coarse detail level. CoarseVisualised is reset here and set again
        /// only when a block with Display1D is added. It tells Make3d whether the later medium or
        /// fine pass must also cover coarse.
        /// </summary>
        protected override void Compose1d(BlockComposer3d composer)
        {
            CoarseVisualised = false;
            
            foreach (Block block in Part.GetBlocks())
            {
                if (block.Display1D)
                {
                    var zipfile = false;

                    //defensive, BlockComputer had problems with path-separators that seem to end up here
                    if(block.DwgPath.Contains(":"))
                    {
                        // A drive colon, as in "C:\dwg", marks the path as full, so no folder
                        // prefix is put in front.
                        block.IsFullPath = true;
                    }
                    string folderpath = (block.IsFullPath ? "" : Path + "\\");
                    string dwgFolder = block.DwgPath;
                    // Parts are joined by plain string concatenation: DwgPath "C:\dwg" and DwgName
                    // "a.dwg" give "C:\dwg\a.dwg".
                    if (!dwgFolder.EndsWith("\\")) { dwgFolder += "\\"; }

                    var filepath = folderpath + dwgFolder + block.DwgName;

                    // A relative path stops the whole Make3d run with an exception here, so only
                    // full paths reach AddBlock.
                    if (!block.IsFullPath)
                    {
                        throw new NotImplementedException("Extraction of dwg from zipfile is not yet supported");
                    }
                    // The block is inserted with the identity transform. Make3d applies connector
                    // transforms only to the items added by connectors.
                    composer.AddBlock(block.Code, filepath, Autodesk.Revit.DB.Transform.Identity);

                    if (zipfile) { File.Delete(filepath); }
                    
                    CoarseVisualised = true;
                }
            }
        }

        /// <summary>
        /// Blocks with Display2D are iterated but add nothing. MediumVisualised is cleared, so
        /// Make3d's fine pass also appends the medium level.
        /// </summary>
        protected override void Compose2d(BlockComposer3d composer)
        {
            foreach (Block block in Part.GetBlocks())
            {
                if (block.Display2D)
                {
                }
            }
            MediumVisualised = false;
        }

        /// <summary>
        /// Clearing MergeSolids makes Make3d skip composer.MergeSolids for this visual. Each
        /// Display3D block is added by file extension; missing files and other extensions are
        /// skipped without notice.
        /// </summary>
        protected override void Compose3d(BlockComposer3d composer)
        {
            MergeSolids = false;
            foreach (Block block in Part.GetBlocks())
            {
                if (block.Display3D)
                {
                    string folderpath = "";
                    var zipfile = false;

                    string dwgFolder = block.DwgPath;
                    // A backslash is added only to a non-empty folder. Path.Combine with the empty
                    // folderpath returns the second part unchanged.
                    if (!string.IsNullOrEmpty(dwgFolder) && !dwgFolder.EndsWith("\\")) { dwgFolder += "\\"; }
                    var filepath = System.IO.Path.Combine(folderpath, dwgFolder + block.DwgName);
                    
                    // A DwgPath without a drive colon, an empty one included, ends composition
                    // with an exception.
                    if (!block.DwgPath.Contains(":"))
                    {
                        throw new NotImplementedException("Extraction of dwg from zipfile is not yet supported");
                    }

                    // Sets the same full-path flag that Compose1d reads.
                    block.IsFullPath = true; 

                    try
                    {
                        if (File.Exists(filepath))
                        {
                            // The extension test is case-insensitive because of ToLower, so
                            // "PUMP.DWG" is also added as a block.
                            if (filepath.ToLower().EndsWith(".dwg")) // Symbol
                            {
                                composer.AddBlock(block.Code, filepath, Autodesk.Revit.DB.Transform.Identity);
                            }
                            else if (filepath.ToLower().EndsWith(".rfa")) //family
                            {
                                composer.AddFamily(block.Code, filepath, Autodesk.Revit.DB.Transform.Identity);
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        // Rethrown as a new Exception with the same message, which Make3d's catch
                        // shows through ErrorHandling.
                        throw new Exception(x.Message);
                    }
                    finally
                    {
                        if (zipfile) { File.Delete(filepath); }
                    }
                }
            }
        }
        #endregion


    }
}
