/*
 * Holds one catalogue part: its identity, code and description, a subtype, a node implementation,
 * display settings and two keyed sets of values, display parameters and attribute definitions.
 * Callers find a single entry by a linear search on code or tag, and add entries through the
 * collections' AddOrReplace. The Override methods overwrite the values of entries the part already
 * has and can optionally add missing ones. CloneValues makes a shallow copy in which only the
 * subtype is cloned, so both copies share the display and attribute collections.
 */
using System;
using System.Xml.Serialization;

using Obsatia.Technics.Exceptions;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [DoNotPruneType]
    [Serializable]
    public class ComponentPart
    {
        private int id;
        private SubType m_subType;     // reference to subtype
        private string m_code = "";
        private string m_description = "";
        private NodeImplementation m_nodeImplementation;       

        // display
        private string m_displayApplication = "";
        /// <summary>
        /// Unlike the other string fields, this one starts as null, not as an empty string.
        /// </summary>
        private string m_displayModule;
        /// <summary>
        /// Starts as null, and only the Display setter swaps null for a new Display, so the getter
        /// can return null until a value has been assigned.
        /// </summary>
        private Display m_display;
        /// <summary>
        /// Created with the part and never reassigned here, so GetDisplayParameters hands out this
        /// same live collection each time, and changes made through it change the part.
        /// </summary>
        private DisplayParameterCollection m_DisplayParameterCollection = new DisplayParameterCollection();
        
        /// <summary>
        /// Created with the part and handed out by reference through GetAttributeDefinitions, so
        /// edits to the returned collection change this part.
        /// </summary>
        private AttributeDefCollection m_attributeDefCollection = new AttributeDefCollection();

        /// <summary>
        /// Unique identifier in database.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Return reference to subtype.
        /// </summary>
        public SubType SubType
        {
            get { return m_subType; }
            set { m_subType = value; }
        }

        /// <summary>
        /// Return part code information.
        /// </summary>
        public virtual String Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        /// <summary>
        /// Yields an empty string instead of null when Code has been set to null, so callers can
        /// format or compare the result without a null check.
        /// </summary>
        public override string ToString()
        {
            return m_code == null ? "" : m_code;
        }

        /// <summary>
        /// Return part description information.
        /// </summary>
        public virtual string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// Return nodeImplementation reference information.
        /// </summary>
        public NodeImplementation NodeImplementation
        {
            // Created on first read, so this getter never returns null; assigning null through the
            // setter only defers creation to the next read.
            get
            {
                if (m_nodeImplementation == null) { m_nodeImplementation = new NodeImplementation(); };
                return m_nodeImplementation;
            }
            set { m_nodeImplementation = value; }
        }

        /// <summary>
        /// Returns description of display application.
        /// </summary>
        public string DisplayApplication
        {
            get { return m_displayApplication; }
            set { m_displayApplication = value; }
        }

        /// <summary>
        /// Returns description of display module.
        /// </summary>
        public string DisplayModule
        {
            get { return m_displayModule; }
            set { m_displayModule = value; }
        }
        
        /// <summary>
        /// Returns display definitions
        /// </summary>
        public Display Display
        {
            get { return m_display; }
            // Null is replaced by a fresh Display, so after any assignment the property is
            // non-null; before the first assignment it is still null.
            set
            {
                if (value != null)
                {
                    m_display = value;
                }
                else
                {
                    m_display = new Display();
                }
            }
        }

        /// <summary>
        /// Returns DisplayImage value.
        /// </summary>
        public string DisplayImage
        {
            // Guards against the null Display that exists before the first assignment: reading
            // then yields null and writing is silently dropped.
            get { return Display == null ? null : Display.DisplayImage; }
            set
            {
                if (Display != null) { Display.DisplayImage = value; }
            }
        }

        /// <summary>
        /// Return reference to all display parameters of part.
        /// </summary>
        public DisplayParameterCollection GetDisplayParameters()
        {
            return m_DisplayParameterCollection;
        }

        /// <summary>
        /// Return reference to display parameter identified by the specified code.
        /// </summary>
        public DisplayParameter GetDisplayParameter(string code)
        {
            // Codes are compared with case-sensitive string equality; the first match is returned,
            // or null when no parameter has that code.
            foreach (DisplayParameter p in m_DisplayParameterCollection) { if (p.Code == code) { return p; } }
            return null;
        }

        /// <summary>
        /// Adds display parameter to part.
        /// </summary>
        public void AddDisplayParameter(DisplayParameter item)
        {
            m_DisplayParameterCollection.AddOrReplace(item);
        }

        /// <summary>
        /// Add a display parameter collection.
        /// </summary>
        public void AddDisplayParameters(DisplayParameterCollection items)
        {
            foreach (DisplayParameter p in items) { AddDisplayParameter(p); }
        }

        /// <summary>
        /// Copies values only onto parameters the part already has, matched by code, so the part's
        /// own parameter objects stay in place and incoming parameters with unknown codes are
        /// ignored. A null or empty collection changes nothing.
        /// </summary>
        public void OverrideDisplayParameters(DisplayParameterCollection displayParameterCollection)
        {
            if (displayParameterCollection != null && displayParameterCollection.Count > 0)
            {
                foreach (DisplayParameter dp in displayParameterCollection)
                {
                    DisplayParameter dp2 = GetDisplayParameter(dp.Code);
                    if (dp2 != null)
                    {
                        dp2.SetValue(dp.GetValue());
                    }
                }
            }
        }

        /// <summary>
        /// Return collection of attribute definitions.
        /// </summary>
        public AttributeDefCollection GetAttributeDefinitions()
        {
            return m_attributeDefCollection;
        }

        /// <summary>
        /// Returns specified attribute definition.
        /// </summary>
        public AttributeDef GetAttributeDef(string tag)
        {
            // Tags are compared with case-sensitive string equality, and the first match wins.
            if (m_attributeDefCollection == null ) return null;
            foreach (AttributeDef ad in m_attributeDefCollection)
            {
                if (ad.Tag == tag) { return ad; }
            }
            return null;
        }

        public void AddAttributeDef(AttributeDef item)
        {
            m_attributeDefCollection.AddOrReplace(item);
        }

        public void AddAttributeDefs(AttributeDefCollection items)
        {
            // A null collection is ignored.
            if (items == null) { return; }
            foreach (AttributeDef item in items)
            {
                AddAttributeDef(item);
            }
        }

        /// <summary>
        /// Same as the two-argument overload with addNonExisting false, so definitions the part
        /// lacks are skipped.
        /// </summary>
        public void OverrideAttributeDefs(AttributeDefCollection attributeDefCollection)
        {
            OverrideAttributeDefs(attributeDefCollection, false);
        }

        /// <summary>
        /// For each incoming definition, the part's definition with the same tag gets only its
        /// Value replaced; when no tag matches, the incoming object is added if addNonExisting is
        /// true and dropped otherwise. Example: the part has tags A and B, the input holds B=5 and
        /// C=7, and addNonExisting is false; B's value becomes 5 and C is ignored.
        /// </summary>
        public void OverrideAttributeDefs(AttributeDefCollection attributeDefCollection, bool addNonExisting)
        {
            if (attributeDefCollection != null && attributeDefCollection.Count > 0)
            {
                foreach (AttributeDef ad in attributeDefCollection)
                {
                    AttributeDef dpAttributeDefinition = GetAttributeDef(ad.Tag);
                    if (dpAttributeDefinition != null)
                    {
                        dpAttributeDefinition.Value = ad.Value;
                    }
                    else if (addNonExisting)
                    {
                        AddAttributeDef(ad);
                    }
                }
            }
        }

        public void OverrideAttributeDef(AttributeDef attributeDef)
        {
            OverrideAttributeDef(attributeDef, false);
        }

        public void OverrideAttributeDef(AttributeDef defaultAttributeDef, bool addNonExisting)
        {
            // A null definition is ignored; otherwise the same match-by-tag rule as
            // OverrideAttributeDefs is applied to this one definition.
            if (defaultAttributeDef == null) { return; }

            AttributeDef adNew = GetAttributeDef(defaultAttributeDef.Tag);
            if (adNew != null)
            {
                adNew.Value = defaultAttributeDef.Value;
            }
            else if (addNonExisting)
            {
                // The caller's instance is passed to AddAttributeDef as is, not a copy of it.
                AddAttributeDef(defaultAttributeDef);
            }
        }

        /// <summary>
        /// MemberwiseClone copies field references, so the clone shares the display parameter and
        /// attribute collections, the Display and the node implementation with this part. Only
        /// SubType is replaced by its own CloneValues copy, and only when it is set.
        /// </summary>
        public virtual ComponentPart CloneValues()
        {
            ComponentPart part = this.MemberwiseClone() as ComponentPart;
            if (m_subType != null) { part.SubType = m_subType.CloneValues(); }
            return part;
        }
    }
}
