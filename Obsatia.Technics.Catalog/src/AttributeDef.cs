/*
 * Defines a drawing attribute (tag, prompt, value, text styling and layer) together with placement
 * data kept separately for the 1L, 2D and 3D views, and a collection of such definitions keyed by
 * tag. The unsuffixed Rotation, Position, Normal, Justification and IsVisible properties pick one
 * of the three per-view copies from VisualMode on every access, so VisualMode has to be set before
 * they are read or written. The _1L, _2D and _3D properties reach a single copy directly.
 * GetPromptFromDB refreshes Prompt by tag through CatalogDatabaseSource. AttributeDefCollection
 * can replace an entry by tag, list entries by SortOrder and copy itself through each item's
 * shallow CloneValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Serializable: every field below except the handler is written out, including all three
    /// per-view sets. None of the properties validate or normalise what they are given, so the
    /// stored state is exactly what callers assigned.
    /// </summary>
    [Serializable()]
    [global::SmartAssembly.Attributes.DoNotPruneType]
    public class AttributeDef
    {
        /// <summary>
        /// Tag is the key AttributeDefCollection files this definition under and the value
        /// GetPromptFromDB looks up; it starts empty, which makes GetPromptFromDB return an empty
        /// string without touching the database.
        /// </summary>
        private string m_tag = string.Empty;
        private string m_prompt = string.Empty;
        private string m_value = string.Empty;
        private double m_textHeight = 2.5;
        private int m_textColor = 2;
        private bool m_readable = true;
        private string m_defaultValue = string.Empty;
        private string m_textFormatstring = string.Empty;
        private string m_layerName = "";  
        /// <summary>
        /// Starts at the enum's zero value. Every mode-dependent property reads it on each call, so
        /// changing it redirects later reads and writes without moving any stored data.
        /// </summary>
        private VisualisationMode m_visualMode;
        /// <summary>
        /// Not serialized, so a deserialized or freshly created definition has a null handler.
        /// </summary>
        [NonSerialized]
        private EventHandler m_eventHandler;

        /// <summary>
        /// Each view (1L, 2D, 3D) keeps its own position, rotation, normal, justification and
        /// visibility. Positions start as separate three-element arrays of zeros.
        /// </summary>
        private double[] m_position_1L = new double[3];
        private double[] m_position_2D = new double[3];
        private double[] m_position_3D = new double[3];
        private double m_rotation_1L = 0;
        private double m_rotation_2D = 0;
        private double m_rotation_3D = 0;
        private string m_textStyleName = "CGA_ATTRIBUTE";

        /// <summary>
        /// Normals start as separate (0, 0, 1) arrays, one per view.
        /// </summary>
        private double[] m_normal_1L = new double[] { 0, 0, 1 };
        private double[] m_normal_2D = new double[] { 0, 0, 1 };
        private double[] m_normal_3D = new double[] { 0, 0, 1 };

        /// <summary>
        /// Justifications start at 0 and visibility at true in all three views.
        /// </summary>
        private int m_justification_1L;
        private int m_justification_2D;
        private int m_justification_3D;

        private bool m_isVisible_1L = true;
        private bool m_isVisible_2D = true;
        private bool m_isVisible_3D = true;

        private string m_revitParamName = string.Empty;
        private string m_revitParamGroup = string.Empty;

        /// <summary>
        /// Every attribute starts at 0; GetOrderedList keeps attributes with the same SortOrder in
        /// collection order.
        /// </summary>
        private int m_sortOrder = 0;

        /// <summary>
        /// Tag
        /// </summary>
        public string Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }
        /// <summary>
        /// Prompt
        /// </summary>
        public string Prompt
        {
            get
            {
                return m_prompt;
            }
            set
            {
                m_prompt = value;
            }
        }
        /// <summary>
        /// Value
        /// </summary>
        public string Value
        {
            get{ return m_value;}
            set{ m_value = value;}
        }

        public double TextHeight
        {
            get { return m_textHeight; }
            set { m_textHeight = value; }
        }
        
        public int TextColor
        {
            get { return m_textColor; }
            set { m_textColor = value; }
        }

        /// <summary>
        /// Visualisation mode
        /// </summary>
        public VisualisationMode VisualMode
        {
            get
            {
                return m_visualMode;
            }
            set
            {
                m_visualMode = value;
            }
        }

        public bool Readable
        {
            get { return m_readable; }
            set { m_readable = value; }
        }

        public string DefaultValue
        {
            get
            {
                return m_defaultValue;
            }

            set
            {
                m_defaultValue = value;
            }
        }

        public string TextFormatstring
        {
            get { return m_textFormatstring; }
            set { m_textFormatstring = value; }
        }


        public string LayerName
        {
            get
            {
                return m_layerName;
            }
            set
            {
                m_layerName = value;
            }
        }

        /// <summary>        
        /// fired when the attribute value is changed
        /// </summary>
        public EventHandler EventHandler
        {
            get
            {
                return m_eventHandler;
            }
        }

        /// <summary>
        /// Get the prompt from the attribute table in the datbase
        /// </summary>
        public string GetPromptFromDB()
        {
            // Looks the tag up through a new CatalogDatabaseSource on each call. On a hit the
            // stored Prompt is overwritten as a side effect and returned; on an empty tag or a
            // miss, the result is an empty string and Prompt keeps its old value.
            string returnString = string.Empty;

            //check that the tag is not empty
            if (string.IsNullOrEmpty(Tag))
            {
                return returnString;
            }

            //create a attribute source
            CatalogDatabaseSource catalogDatabaseSource = new CatalogDatabaseSource();

            // try get the attribute from the database
            AttributeDef attributeDef = catalogDatabaseSource.GetAttributeDef(Tag);

            //check that the database is not null
            if (attributeDef != null)
            {
                // set the prompt and the return string
                Prompt = attributeDef.Prompt;
                // Returns the freshly assigned Prompt, so a null prompt in the database record
                // yields null here, not an empty string.
                returnString = Prompt;
            }

            return returnString;
        }



        /// <summary>
        /// Rotation
        /// </summary>
        public double Rotation
        {
            get
            {
                // none, make3d, make3df and any unlisted mode all read the 3D copy; only make1d
                // and make2d read their own.
                switch (m_visualMode)
                {
                    case VisualisationMode.none:
                        return m_rotation_3D;

                    case VisualisationMode.make1d:
                        return m_rotation_1L;

                    case VisualisationMode.make2d:
                        return m_rotation_2D;

                    case VisualisationMode.make3d:
                        return m_rotation_3D;

                    case VisualisationMode.make3df:
                        return m_rotation_3D;
                }
                return m_rotation_3D;
            }

            set
            {
                // none writes all three copies to keep the views in step, each other listed mode
                // writes one copy, and an unlisted mode writes nothing. Example: in none, setting
                // 90 makes Rotation_1L, Rotation_2D and Rotation_3D all 90; after switching to
                // make2d, setting 45 changes only Rotation_2D, and switching back to none then
                // reads 90 from the 3D copy.
                switch (m_visualMode)
                {
                    case VisualisationMode.none:
                        m_rotation_1L = value;
                        m_rotation_2D = value;
                        m_rotation_3D = value;
                        break;

                    case VisualisationMode.make1d:
                        m_rotation_1L = value;
                        break;

                    case VisualisationMode.make2d:
                        m_rotation_2D = value;
                        break;

                    case VisualisationMode.make3d:
                        m_rotation_3D = value;
                        break;

                    case VisualisationMode.make3df:
                        m_rotation_3D = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Rotation 1L
        /// </summary>
        public double Rotation_1L
        {
            // The suffixed properties bypass VisualMode and reach one view's copy directly,
            // whatever mode is set.
            get
            {
                return m_rotation_1L;
            }

            set
            {
                m_rotation_1L = value;
            }
        }

        /// <summary>
        /// Rotation 2D
        /// </summary>
        public double Rotation_2D
        {
            get
            {
                return m_rotation_2D;
            }

            set
            {
                m_rotation_2D = value;
            }
        }

        /// <summary>
        /// Rotation_3D
        /// </summary>
        public double Rotation_3D
        {
            get
            {
                return m_rotation_3D;
            }

            set
            {
                m_rotation_3D = value;
            }
        }

        public double[] Position
        {
            get
            {
                // Routed like Rotation: the 3D array serves none, make3d, make3df and unlisted
                // modes.
                switch (m_visualMode)
                {
                    case VisualisationMode.none:
                        return m_position_3D;

                    case VisualisationMode.make1d:
                        return m_position_1L;

                    case VisualisationMode.make2d:
                        return m_position_2D;

                    case VisualisationMode.make3d:
                        return m_position_3D;

                    case VisualisationMode.make3df:
                        return m_position_3D;
                }
                return m_position_3D;
            }

            set
            {
                // Stores the caller's array itself rather than a copy. In none all three fields
                // then point at that one array, so changing an element through Position_1L also
                // shows in Position_2D and Position_3D until one of them is reassigned.
                switch (m_visualMode)
                {
                    case VisualisationMode.none:
                        m_position_1L = value;
                        m_position_2D = value;
                        m_position_3D = value;
                        break;

                    case VisualisationMode.make1d:
                        m_position_1L = value;
                        break;

                    case VisualisationMode.make2d:
                        m_position_2D = value;
                        break;

                    case VisualisationMode.make3d:
                        m_position_3D = value;
                        break;

                    case VisualisationMode.make3df:
                        m_position_3D = value;
                        break;
                }
            }
        }

        public double[] Position_1L
        {
            // Hands out the stored array, so element edits by the caller change this definition
            // directly.
            get
            {
                return m_position_1L;
            }

            set
            {
                m_position_1L = value;
            }
        }

        public double[] Position_2D
        {
            get
            {
                return m_position_2D;
            }

            set
            {
                m_position_2D = value;
            }
        }

        public double[] Position_3D
        {
            get
            {
                return m_position_3D;
            }

            set
            {
                m_position_3D = value;
            }
        }

        /// <summary>
        /// Name of the attribute text style.
        /// </summary>
        public string TextStyleName
        {
            get
            {
                return m_textStyleName;
            }
            set
            {
                m_textStyleName = value;
            }
        }

        /// <summary>
        /// The attribute visual normal
        /// </summary>
        public double[] Normal
        {
            get
            {
                // Same routing as Position; the 3D normal serves none and unlisted modes.
                switch (m_visualMode)
                {
                    case VisualisationMode.none:
                        return m_normal_3D;

                    case VisualisationMode.make1d:
                        return m_normal_1L;

                    case VisualisationMode.make2d:
                        return m_normal_2D;

                    case VisualisationMode.make3d:
                        return m_normal_3D;

                    case VisualisationMode.make3df:
                        return m_normal_3D;
                }
                return m_normal_3D;
            }

            set
            {
                // As with Position, none stores one array in all three fields, so they share it
                // afterwards.
                switch (m_visualMode)
                {
                    case VisualisationMode.none:
                        m_normal_1L = value;
                        m_normal_2D = value;
                        m_normal_3D = value;
                        break;

                    case VisualisationMode.make1d:
                        m_normal_1L = value;
                        break;

                    case VisualisationMode.make2d:
                        m_normal_2D = value;
                        break;

                    case VisualisationMode.make3d:
                        m_normal_3D = value;
                        break;

                    case VisualisationMode.make3df:
                        m_normal_3D = value;
                        break;
                }
            }
        }

        public double[] Normal_1L
        {
            get
            {
                return m_normal_1L;
            }

            set
            {
                m_normal_1L = value;
            }
        }

        public double[] Normal_2D
        {
            get
            {
                return m_normal_2D;
            }

            set
            {
                m_normal_2D = value;
            }
        }

        public double[] Normal_3D
        {
            get
            {
                return m_normal_3D;
            }

            set
            {
                m_normal_3D = value;
            }
        }

        /// <summary>
        /// The text justification
        /// </summary>
        public int Justification
        {
            get
            {
                // Justification follows the same rules as Rotation: reads fall back to the 3D
                // value, writes in none fill all three, and writes in an unlisted mode are
                // dropped.
                switch (m_visualMode)
                {
                    case VisualisationMode.none:
                        return m_justification_3D;

                    case VisualisationMode.make1d:
                        return m_justification_1L;

                    case VisualisationMode.make2d:
                        return m_justification_2D;

                    case VisualisationMode.make3d:
                        return m_justification_3D;

                    case VisualisationMode.make3df:
                        return m_justification_3D;
                }
                return m_justification_3D;
            }

            set
            {
                switch (m_visualMode)
                {
                    case VisualisationMode.none:
                        m_justification_1L = value;
                        m_justification_2D = value;
                        m_justification_3D = value;
                        break;

                    case VisualisationMode.make1d:
                        m_justification_1L = value;
                        break;

                    case VisualisationMode.make2d:
                        m_justification_2D = value;
                        break;

                    case VisualisationMode.make3d:
                        m_justification_3D = value;
                        break;

                    case VisualisationMode.make3df:
                        m_justification_3D = value;
                        break;
                }
            }
        }

        public int Justification_1L
        {
            get
            {
                return m_justification_1L;
            }

            set
            {
                m_justification_1L = value;
            }
        }

        public int Justification_2D
        {
            get
            {
                return m_justification_2D;
            }

            set
            {
                m_justification_2D = value;
            }
        }

        public int Justification_3D
        {
            get
            {
                return m_justification_3D;
            }

            set
            {
                m_justification_3D = value;
            }
        }

        /// <summary>
        /// Visible
        /// </summary>
        public bool IsVisible
        {
            get
            {
                // Differs from the other mode-dependent getters: none and unlisted modes read the
                // 1L flag, not the 3D one. Example: with IsVisible_1L false and IsVisible_3D true,
                // IsVisible reports false in none but true in make3d.
                switch (m_visualMode)
                {
                    case VisualisationMode.none:
                        return m_isVisible_1L;

                    case VisualisationMode.make1d:
                        return m_isVisible_1L;

                    case VisualisationMode.make2d:
                        return m_isVisible_2D;

                    case VisualisationMode.make3d:
                        return m_isVisible_3D;

                    case VisualisationMode.make3df:
                        return m_isVisible_3D;
                }

                return m_isVisible_1L;
            }

            set
            {
                switch (m_visualMode)
                {
                    // Writing in none sets all three flags, so a following read in none matches
                    // the value written.
                    case VisualisationMode.none:
                        m_isVisible_1L = value;
                        m_isVisible_2D = value;
                        m_isVisible_3D = value;
                        break;

                    case VisualisationMode.make1d:
                        m_isVisible_1L = value;
                        break;

                    case VisualisationMode.make2d:
                        m_isVisible_2D = value;
                        break;

                    case VisualisationMode.make3d:
                        m_isVisible_3D = value;
                        break;

                    case VisualisationMode.make3df:
                        m_isVisible_3D = value;
                        break;
                }
            }
        }

        /// <summary>
        /// 1L attribute visibility
        /// </summary>
        public bool IsVisible_1L
        {
            get
            {
                return m_isVisible_1L;
            }

            set
            {
                m_isVisible_1L = value;
            }
        }

        /// <summary>
        /// 2D attribute visibility
        /// </summary>
        public bool IsVisible_2D
        {
            get
            {
                return m_isVisible_2D;
            }

            set
            {
                m_isVisible_2D = value;
            }
        }

        /// <summary>
        /// 3D attribute visibility
        /// </summary>
        public bool IsVisible_3D
        {
            get
            {
                return m_isVisible_3D;
            }

            set
            {
                m_isVisible_3D = value;
            }
        }

        /// <summary>
        /// Revit parameter name
        /// </summary>
        public string RevitParamName
        {
            get
            {
                return m_revitParamName;
            }

            set
            {
                m_revitParamName = value;
            }
        }
        /// <summary>
        /// Revit parameter group
        /// </summary>
        public string RevitParamGroup
        {
            get
            {
                return m_revitParamGroup;
            }

            set
            {
                m_revitParamGroup = value;
            }
        }

        /// <summary>
        /// Any int is accepted, including negatives, which sort before the default 0 in
        /// GetOrderedList.
        /// </summary>
        public int SortOrder
        {
            get
            {
                return m_sortOrder;
            }

            set
            {
                m_sortOrder = value;
            }
        }

        /// <summary>
        /// Shallow copy: numbers, flags and strings end up independent, but the position and normal
        /// arrays and the handler are the same objects as in the original, so editing an array
        /// element on the clone also changes the source.
        /// </summary>
        public AttributeDef CloneValues()
        {
            return this.MemberwiseClone() as AttributeDef;
        }
    }

    /// <summary>
    /// Tag-keyed collection. Add throws ArgumentException if an item with the same Tag is already
    /// present. The key is taken when an item is added, so changing an item's Tag afterwards leaves
    /// lookups under the old tag.
    /// </summary>
    [Serializable()]
    public class AttributeDefCollection : System.Collections.ObjectModel.KeyedCollection<string, AttributeDef>
    {
        public AttributeDefCollection()
        {
        }

        /// <summary>
        /// A null array yields an empty collection; a repeated Tag in the array throws partway
        /// through, after the earlier items have been added.
        /// </summary>
        public AttributeDefCollection(AttributeDef[] array)
        {
            if (array == null)
                return;
            foreach (AttributeDef item in array)
            {
                this.Add(item);
            }
        }

        /// <summary>
        /// Keys come straight from Tag, so lookups and AddOrReplace match tags exactly, using the
        /// default ordinal, case-sensitive string comparison.
        /// </summary>
        protected override string GetKeyForItem(AttributeDef item)
        {
            return item.Tag;
        }

        /// <summary>
        /// The replacement is appended, not put in the old slot, so it moves to the end of
        /// collection order; that also places it last among items with the same SortOrder in
        /// GetOrderedList.
        /// </summary>
        public void AddOrReplace(AttributeDef item)
        {
            if (this.Contains(item.Tag))
            {
                AttributeDef existingItem = this[item.Tag];
                this.Remove(existingItem);
            }
            this.Add(item);
        }

        public System.Collections.SortedList GetOrderedList()
        {
            // Keyed by SortOrder and then collection position, so attributes with the same
            // SortOrder, such as two left at the default 0, are all listed in collection order.
            // Entries come back in ascending SortOrder.
            System.Collections.SortedList retList = new System.Collections.SortedList();

            foreach (AttributeDef ad in this)
            {
                // Example: SortOrders 2, 0, 0 in collection order give keys (2,0), (0,1) and
                // (0,2), so the list yields the second, third and then first item. Using
                // retList.Count as the second part keeps every key distinct, so Add never hits a
                // duplicate key; callers read the AttributeDef values, not the tuple keys.
                retList.Add(Tuple.Create(ad.SortOrder, retList.Count), ad);
            }

            return retList;
        }

        /// <summary>
        /// Copies each item with AttributeDef.CloneValues in collection order. The copies still
        /// share their arrays with the originals, and their tags stay unique because they come from
        /// this collection.
        /// </summary>
        public AttributeDefCollection CloneValues()
        {
            AttributeDefCollection ret = new AttributeDefCollection();
            foreach (AttributeDef ad in this)
            {
                ret.Add( ad.CloneValues());
            }
            return ret;
        }
    }
}
