using System;
using System.Collections.Generic;
using System.Linq;

using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

using SmartAssembly.Attributes;

using Newtonsoft.Json;

namespace Obsatia.Technics.Catalog
{
    [DoNotPruneType]
    [DoNotObfuscateType]
    [Serializable]
    public abstract class PartParameter
    {
        #region Private Members
        /// <summary>
        /// Assigned separately from Code; the constructor leaves it at 0.
        /// </summary>
        private int id;
        private ParameterType m_type;
        private string m_code = "";
        private string m_displayCode = "";
        private string m_description = "";

        private double m_doubleValue;
        [JsonIgnore]
        private double[] m_doubleList = new double[1];
        private string m_stringValue = "";
        private string[] m_stringList = new string[1];
        private Boolean m_boolValue;
        private string m_formula = "";
        private Boolean m_fromFormula;
        private Boolean m_input;
        private Boolean m_demanded;
        private int m_chooseListId;
        private Boolean m_isOverschuif;
        private Boolean m_isInsteek;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public PartParameter() { }

        /// <summary>
        /// new parameter with Value of Type
        /// </summary>
        /// <param name="code"></param>
        /// <param name="parameterType"></param>
        /// <param name="value"></param>
        public PartParameter(string code, ParameterType parameterType, object value)
        {
            // Description and DisplayCode both start equal to the code until set on their own.
            this.m_code = code;
            this.m_description = code;
            this.m_displayCode = code;
            this.m_type = parameterType;

            if (this.m_type == ParameterType.Numerical)
            {
                // A non-double value is parsed from its ToString form; if parsing fails, TryParse
                // leaves 0. A null value throws NullReferenceException here.
                if (value is double)
                    this.m_doubleValue = (double)value;
                else
                    double.TryParse(value.ToString(), out this.m_doubleValue);
            }
            else if (this.m_type == ParameterType.Boolean)
            {
                this.m_boolValue = (bool)value;
            }
            else if (this.m_type == ParameterType.Text)
            {
                this.m_stringValue = (string)value;
            }
            else if (this.m_type == ParameterType.NumericalList)
            {
                this.m_doubleList = (double[])value;
            }
            else if (this.m_type == ParameterType.TextList)
            {
                this.m_stringList = (string[])value;
            }
            else
            {
                this.m_stringValue = (string)value;
            }
        }

        /// <summary>
        /// The Id on the actual treeObject
        /// </summary>
        public int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        #region Public functions
        /// <summary>
        /// Get the Value of the PartParameter;
        /// </summary>
        /// <returns></returns>
        public object GetValue()
        {
            if (this.m_type == ParameterType.Numerical)
            {
                // Rounded to 6 decimals only on the way out; DoubleValue still returns the
                // unrounded value.
                return Math.Round(this.m_doubleValue, 6);
            }
            else if (this.m_type == ParameterType.Boolean)
            {
                return this.m_boolValue;
            }
            else if (this.m_type == ParameterType.Text)
            {
                return this.m_stringValue;
            }
            else if (this.m_type == ParameterType.NumericalList)
            {
                return this.m_doubleList;
            }
            else if (this.m_type == ParameterType.TextList)
            {
                return this.m_stringList;
            }
            return this.m_stringValue;
        }

        /// <summary>
        /// Gets the value from stringList if the PartParameter is a list otherwise the value is converted to string
        /// </summary>
        /// <returns></returns>
        public string GetValueDescription()
        {
            string value = "";

            object obj = GetValue();
            // GetValue can return null for a Text or list parameter whose value was set to null.
            if (obj == null)
            {
                return value;
            }

            // get the chooseList
            ChooseListController listController = new ChooseListController();
            // A new controller and lookup on every call; callers in loops pay for this each time.
            ChooseList cList = listController.getChooseList(m_code, m_code);

            if (cList == null)
            {
                // cList is null fallback to object.ToString()
                return obj.ToString();
            }

            // get the value from the chooseList
            value = cList.GetNameForValue(this.GetValue());

            return value;
        }



        /// <summary>
        /// Set the value of the PartParameter
        /// </summary>
        /// <param name="value">for the given Type in the part parameter</param>
        public void SetValue(object value)
        {
            // if numeric accept double; other values are parsed from their string form
            if (this.m_type == ParameterType.Numerical)
            {
                if (value is double)
                {
                    this.m_doubleValue = (double)value;
                }
                else if (value != null)
                {
                    double.TryParse(value.ToString(), out this.m_doubleValue);
                }

            }
            else if (this.m_type == ParameterType.Boolean)
            {
                this.m_boolValue = (bool)value;
            }
            else if (this.m_type == ParameterType.Text)
            {
                this.m_stringValue = (string)value;
            }
            else if (this.m_type == ParameterType.NumericalList)
            {
                this.m_doubleList = (double[])value;
            }
            else if (this.m_type == ParameterType.TextList)
            {
                this.m_stringList = (string[])value;
            }
            else
            {
                this.m_stringValue = (string)value;
            }
        }
        /// <summary>
        /// Set parameter value with compatible type (casting used)
        /// </summary>
        /// <param name="paramType">ParameterType of value, must be in sync with the display parameter</param>
        /// <param name="value"></param>
        public void SetValue(ParameterType paramType, object value)
        {
            if (paramType == ParameterType.Numerical)
            {
                this.m_doubleValue = (double)value;
            }
            else if (paramType == ParameterType.Boolean)
            {
                this.m_boolValue = (bool)value;
            }
            else if (paramType == ParameterType.Text)
            {
                this.m_stringValue = (string)value;
            }
            else if (paramType == ParameterType.NumericalList)
            {
                this.m_doubleList = (double[])value;
            }
            else if (paramType == ParameterType.TextList)
            {
                this.m_stringList = (string[])value;
            }
            else
            {
                this.m_stringValue = (string)value;
            }
        }
        #endregion

        /// <summary>
        /// Parametercode
        /// </summary>
        public string Code
        {
            get { return this.m_code; }
            set { this.m_code = value; }
        }

        public string DisplayCode
        {
            get { return m_displayCode; }
            set { m_displayCode = value; }
        }

        /// <summary>
        /// Returns the partParameter GetValue() in a string format.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns an empty string when GetValue returns null.
            return Convert.ToString(this.GetValue());
        }

        /// <summary>
        /// Function to return de system type
        /// </summary>
        /// <returns></returns>
        public System.Type GetSystemType()
        {
            if (this.m_type == ParameterType.Numerical)
            {
                return typeof(Double);
            }
            else if (this.m_type == ParameterType.Text)
            {
                return typeof(String);
            }
            else if (this.m_type == ParameterType.Boolean)
            {
                return typeof(Boolean);
            }
            else if (this.m_type == ParameterType.NumericalList)
            {
                return typeof(Double[]);
            }
            else if (this.m_type == ParameterType.TextList)
            {
                return typeof(String[]);
            }
            else
            {
                // An unknown type tag reports Double, while GetValue and SetValue treat it as
                // text.
                return typeof(Double);
            }
        }

        /// <summary>
        /// Type of parameter input check datatype
        /// </summary>
        public ParameterType Type
        {
            get
            {
                return this.m_type;
            }
            set
            {
                this.m_type = value;
            }
        }
        /// <summary>
        /// Description of the parameter
        /// </summary>
        public string Description
        {
            get
            {
                return this.m_description;
            }
            set
            {
                this.m_description = value;
            }


        }
        /// <summary>
        /// Value of the parameter
        /// </summary>
        public double DoubleValue
        {
            get
            {
                return this.m_doubleValue;
            }
            set
            {
                m_doubleValue = value;
            }
        }

        public double[] DoubleList
        {
            get
            {
                return this.m_doubleList;
            }
            set
            {
                m_doubleList = value;
            }
        }
        public string StringValue
        {
            get
            {
                return this.m_stringValue;
            }
            set
            {
                m_stringValue = value;
            }
        }
        public string[] StringList
        {
            get
            {
                return this.m_stringList;
            }
            set
            {
                m_stringList = value;
            }
        }
        public Boolean BoolValue
        {
            get
            {
                return this.m_boolValue;
            }
            set
            {
                m_boolValue = value;
            }
        }
        /// <summary>
        /// Formula this PartParameter is assigned to
        /// </summary>
        public string Formula
        {
            get
            {
                return this.m_formula;
            }
            set
            {
                m_formula = value;
            }
        }
        /// <summary>
        /// Does the parameter come from a formula.
        /// </summary>
        [JsonIgnore]
        public Boolean FromFormula
        {
            get
            {
                return this.m_fromFormula;
            }
            set
            {
                m_fromFormula = value;
            }
        }

        /// <summary>
        /// Input of the parameter
        /// </summary>
        [JsonIgnore]
        public Boolean Input
        {
            get
            {
                return this.m_input;
            }
            set
            {
                m_input = value;
            }
        }
        /// <summary>
        /// Demand of the parameter
        /// DemandParameter
        /// </summary>
        [JsonIgnore]
        public Boolean Demanded
        {
            get
            {
                return this.m_demanded;
            }
            set
            {
                m_demanded = value;
            }


        }
        /// <summary>
        /// ChooseList to determine the unit
        /// </summary>
        [JsonIgnore]
        public int ChooseListId
        {
            get
            {
                return m_chooseListId;
            }
            set
            {
                m_chooseListId = value;
            }
        }

        #region Overschuif & insteek

        /// <summary>
        /// This parameter is used for puntoverschuif en bochtoverschuif 
        /// </summary>
        public Boolean IsOverschuif
        {
            get
            {
                return m_isOverschuif;
            }
            set
            {
                m_isOverschuif = value;
            }
        }

        /// <summary>
        /// This parameter is used for puntinsteek en bochtinsteek 
        /// </summary>
        public Boolean IsInsteek
        {
            get
            {
                return m_isInsteek;
            }
            set
            {
                m_isInsteek = value;
            }
        }

        #endregion

        /// <summary>
        /// This function clones all the values of the arrays and lists in the part parameter. 
        /// Child class override and call this function first
        /// </summary>
        /// <param name="newPartParameter">The fresh new cloned partparameter with only default values (every value is its default value, not just the same)</param>
        protected virtual void CloneReferenceMembers(PartParameter newPartParameter)
        {
            if (newPartParameter == null)
                return;

            // Check the DoubleList
            if (this.m_doubleList != null)
            {
                // The new array has the source length, so the clone's one-element default is
                // replaced even when the source is empty.
                newPartParameter.m_doubleList = new Double[m_doubleList.Length];

                if( this.m_doubleList.Length > 0)
                    this.m_doubleList.CopyTo(newPartParameter.m_doubleList, 0);
            }

            // Check the StringList
            if (this.m_stringList != null)
            {
                newPartParameter.m_stringList = new String[m_stringList.Length];

                if (this.m_stringList.Length > 0)
                    this.m_stringList.CopyTo(newPartParameter.m_stringList, 0);
            }
        }
    }
}
