/*
 * Data shapes for configuring a family: image and data file addresses, a type syntax, and groups
 * of parameters. Each parameter can carry a choose-list, and each choose-list item holds either a
 * number or a text value. `UIChooseListItem` records which kind it holds in `ValueType`, and
 * `ItemValue` reads and writes through that tag.
 */
using System;
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    public class FamilyConfigurationSettings
    {
        public string ImageURL { get; set; }
        public string TypeSyntax { get; set; }
        public IList<UIParameterGroup> ParameterGroups { get; set; }
        public string DataFileURL { get; set; }
        public bool CanConfigureConnectors { get; set; }

        public FamilyConfigurationSettings()
		{
            // Groups start as an empty list, while each group's `FamilyParameters` is left null by
            // its constructor and must be set before it is used.
            this.ParameterGroups = new List<UIParameterGroup>();
            this.CanConfigureConnectors = false;
		}
	}

    public class UIParameterGroup
    {
        public int ID { get; set; }
        public String Code { get; set; }
        public String Name { get; set; }
        public List<UIFamilyParameter> FamilyParameters { get; set; }

        public UIParameterGroup()
        { }
    }

    public class UIFamilyParameter
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public bool IsInputAllowed { get; set; }
        public bool IsVisible { get; set; }
        public string VisibleFormula { get; set; }
        public int ParameterTypeID { get; set; }
        public string Formula { get; set; }
        public string ValueFilter { get; set; }
        public string DimCode { get; set; }
        public string HelpText { get; set; }
        public UIChooseList ChooseList { get; set; }
        public int SortOrder { get; set; }

        public UIFamilyParameter()
        { }
    }

    public class UIChooseList
    {
        public string Code { get; set; }
        public IList<UIChooseListItem> ChooselistItems { get; set; }

        public UIChooseList()
        { }
    }

    public class UIChooseListItem
    {
        /// <summary>
        /// Tags which backing field `ItemValue` reads from; it stays null until a value is set.
        /// </summary>
        public Type ValueType { get; private set; }
        private string m_textValue = null;
        public string TextValue
        {
            get { return this.m_textValue; }
            // A non-null value sets the tag to `string` but leaves any earlier number in
            // `m_numValue`. Assigning null changes neither the tag nor the number.
            set
            {
                this.m_textValue = value;
                if (value != null)
                    this.ValueType = value.GetType();
            }
        }
        private double? m_numValue = null;
        public double? NumValue
        {
            get { return this.m_numValue; }
            set
            {
                this.m_numValue = value;
                // Only a value with `HasValue` retags the item as a nullable double; assigning
                // null keeps the previous tag.
                if (value.HasValue)
                    this.ValueType = typeof(double?);
            }
        }

        /// <summary>
        /// Both `double` and nullable `double` tags return the number, boxed. A `string` tag
        /// returns the text, and any other tag, including null, returns null.
        /// </summary>
        public object ItemValue
        {
            get
            {
                if (this.ValueType == typeof(double?))
                    return this.m_numValue;
                else if (this.ValueType == typeof(double))
                    return this.m_numValue;
                else if (this.ValueType == typeof(string))
                    return this.TextValue;
                else
                    return null;
            }
            // Assigning null clears both fields and the tag. The explicit reset at the end is
            // needed because the `TextValue` and `NumValue` setters leave the tag unchanged on
            // null.
            set
            {
                if (value == null)
                {
                    this.TextValue = null;
                    this.NumValue = null;
                    this.ValueType = null;
                }
                else if (value is double)
                {
                    this.NumValue = (double)value;
                    this.ValueType = typeof(double);
                }
                else
                {
                    // Any other object is stored as its text. For example, assigning the int 5
                    // makes `ItemValue` return the string "5".
                    this.TextValue = value.ToString();
                    this.ValueType = typeof(string);
                }
            }
        }

        public string Description { get; set; }

        public UIChooseListItem()
        { }
    }
}
