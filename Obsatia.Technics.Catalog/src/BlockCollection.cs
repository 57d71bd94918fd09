/*
 * Describes a drawing block by code, description, and drawing file name and path, with flags for
 * custom blocks, full paths, schematic use and display in the 1D, 2D and 3D views, plus a view
 * direction. BlockCollection keys blocks by Code and copies itself by cloning each block in order.
 * Cloning is memberwise, so the string and flag fields of a copy can be changed without affecting
 * the source.
 */
namespace Obsatia.Technics.Catalog
{
    public class Block
    {
        private string m_code = "";
        private string m_description = "";
        /// <summary>
        /// DwgName and DwgPath are stored side by side; nothing here joins them or consults
        /// IsFullPath.
        /// </summary>
        private string m_dwgName = "";
        private string m_dwgPath = "";
        private bool m_isFullPath;
        private bool m_isCustomBlock;
        /// <summary>
        /// A new block is displayed in no view until one of the Display flags is set.
        /// </summary>
        private bool m_display1D = false;
        private bool m_display2D = false;
        private bool m_display3D = false;
        private ViewDirection m_viewDirection;
        private bool m_schematic;

        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        /// <summary>
        /// Falls back to an empty string when Code was set to null, so ToString never returns null.
        /// </summary>
        public override string ToString()
        {
            return m_code == null ? "" : m_code;
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public string DwgName
        {
            get { return m_dwgName; }
            set { m_dwgName = value; }
        }

        public string DwgPath
        {
            get
            {
                return m_dwgPath;
            }
            set
            {
                m_dwgPath = value;
            }
        }

        public bool IsFullPath
        {
            get
            {
                return m_isFullPath;
            }

            set
            {
                m_isFullPath = value;
            }
        }

        public bool IsCustomBlock
        {
            get
            {
                return m_isCustomBlock;
            }

            set
            {
                m_isCustomBlock = value;
            }
        }

        public bool Display1D
        {
            get
            {
                return m_display1D;
            }

            set
            {
                m_display1D = value;
            }
        }

        public bool Display2D
        {
            get
            {
                return m_display2D;
            }

            set
            {
                m_display2D = value;
            }
        }

        public bool Display3D
        {
            get
            {
                return m_display3D;
            }

            set
            {
                m_display3D = value;
            }
        }

        public ViewDirection ViewDirection
        {
            get
            {
                return m_viewDirection;
            }

            set
            {
                m_viewDirection = value;
            }
        }

        public bool Schematic
        {
            get
            {
                return m_schematic;
            }
            set
            {
                m_schematic = value;
            }
        }

        public Block CloneValues()
        {
            return this.MemberwiseClone() as Block;
        }
    }

    /// <summary>
    /// Keyed by Code: a second block with the same code makes Add throw ArgumentException, and
    /// changing Code after adding doesn't re-key the block.
    /// </summary>
    public class BlockCollection : System.Collections.ObjectModel.KeyedCollection<string, Block> 
    {
        public BlockCollection() { }

        /// <summary>
        /// A null array leaves the collection empty.
        /// </summary>
        public BlockCollection(Block[] array)
        {
            if (array == null)
                return;
            foreach (Block item in array)
            {
                this.Add(item);
            }
        }

        protected override string GetKeyForItem(Block item)
        {
            return item.Code;
        }

        /// <summary>
        /// The copy keeps the source's order, and its codes stay unique because they come from this
        /// collection.
        /// </summary>
        public BlockCollection CloneValues()
        {
            BlockCollection ret = new BlockCollection();
            foreach (Block b in this)
            {
                ret.Add(b.CloneValues());
            }
            return ret;
        }
    }
}
