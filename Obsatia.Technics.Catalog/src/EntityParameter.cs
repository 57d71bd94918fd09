/*
 * Holds one named parameter whose Type decides which of several typed fields carries its value.
 * The constructor, GetValue, SetValue(object) and GetSystemType each branch on the stored type, so
 * a value written by one is read back from the same field by the others. The two-argument SetValue
 * branches on its own argument instead, and the typed properties ignore the type altogether. Type
 * values matched by no branch store and return their value as text, while GetSystemType reports
 * Double for them. Values are unboxed with direct casts, so callers must pass the exact runtime
 * type.
 */
using System;
using System.Linq;

using SmartAssembly.Attributes;


namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// EntityParameter class that represents standard Formula class from BASIS.
    /// Every Button has a collection of parameters.
    /// </summary>
    /// 
    [DoNotPruneType]
    [DoNotObfuscateType]
    [Serializable]
    public class EntityParameter
    {
        
        #region Private fields


        /// <summary>
        /// Selects the live value field, and changing it through Type converts nothing: after
        /// storing 5 as Int and switching to Double, GetValue returns DoubleValue, which is still
        /// 0.
        /// </summary>
        private EntityParameterType m_type;
        /// <summary>
        /// Key used by EntityParameterCollection; it starts empty, but the constructor and the Code
        /// setter can assign null, which ToString turns back into an empty string.
        /// </summary>
        private string m_code = "";

        private int m_intValue;
        private double m_doubleValue;
        /// <summary>
        /// Starts as a one-element array holding 0.0 rather than null, so DoubleList is non-null on
        /// a default-constructed parameter until something replaces it.
        /// </summary>
        private double[] m_doubleList = new double[1];
        private string m_stringValue = "";
        /// <summary>
        /// Likewise starts as a one-element array, whose only entry is null.
        /// </summary>
        private string[] m_stringList = new string[1];
        private Boolean m_boolValue;
        /// <summary>
        /// Only reachable inside the assembly through Formula; nothing in this class evaluates it.
        /// </summary>
        private string m_formula = "";
        /// <summary>
        /// Input and Demanded are plain flags; no method in this class consults them.
        /// </summary>
        private Boolean m_input;
        private Boolean m_demanded;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public EntityParameter() { }

        /// <summary>
        /// new parameter with Value of Type
        /// </summary>
        /// <param name="code"></param>
        /// <param name="parameterType"></param>
        /// <param name="value"></param>
        public EntityParameter(string code, EntityParameterType parameterType, object value)
        {
            this.m_code = code;
            this.m_type = parameterType;
            // Direct casts unbox only the exact type: a boxed int passed for Double throws
            // InvalidCastException. Null throws for Int, Double and Boolean but is stored as it is
            // for Text and the list types.
            if (this.m_type == EntityParameterType.Int)
            {
                this.m_intValue = (int)value;
            }
            else if (this.m_type == EntityParameterType.Double)
            {
                this.m_doubleValue = (double)value;
            }
            else if (this.m_type == EntityParameterType.Boolean)
            {
                this.m_boolValue = (bool)value;
            }
            else if (this.m_type == EntityParameterType.Text)
            {
                this.m_stringValue = (string)value;
            }
            else if (this.m_type == EntityParameterType.DoubleList)
            {
                this.m_doubleList = (double[])value;
            }
            else if (this.m_type == EntityParameterType.TextList)
            {
                this.m_stringList = (string[])value;
            }
            else
            {
                // Any type value not matched above is kept as text, which matches the fallback
                // return in GetValue.
                this.m_stringValue = (string)value;
            }
        }

        #region Public functions
        /// <summary>
        /// Returns the field chosen by Type, boxed; for the list types it returns the stored array
        /// itself, so edits the caller makes to it change this parameter's value.
        /// </summary>
        public object GetValue()
        {
            if (this.m_type == EntityParameterType.Int)
            {
                return this.m_intValue;
            }
            else if (this.m_type == EntityParameterType.Double)
            {
                return this.m_doubleValue;
            }
            else if (this.m_type == EntityParameterType.Boolean)
            {
                return this.m_boolValue;
            }
            else if (this.m_type == EntityParameterType.Text)
            {
                return this.m_stringValue;
            }
            else if (this.m_type == EntityParameterType.DoubleList)
            {
                return this.m_doubleList;
            }
            else if (this.m_type == EntityParameterType.TextList)
            {
                return this.m_stringList;
            }
            return this.m_stringValue;
        }
        /// <summary>
        /// Uses the same cast rules as the constructor and never changes Type.
        /// </summary>
        public void SetValue(object value)
        {
            if (this.m_type == EntityParameterType.Int)
            {
                this.m_intValue = (int)value;
            }
            else if (this.m_type == EntityParameterType.Double)
            {
                this.m_doubleValue = (double)value;
            }
            else if (this.m_type == EntityParameterType.Boolean)
            {
                this.m_boolValue = (bool)value;
            }
            else if (this.m_type == EntityParameterType.Text)
            {
                this.m_stringValue = (string)value;
            }
            else if (this.m_type == EntityParameterType.DoubleList)
            {
                this.m_doubleList = (double[])value;
            }
            else if (this.m_type == EntityParameterType.TextList)
            {
                this.m_stringList = (string[])value;
            }
            else
            {
                this.m_stringValue = (string)value;
            }
        }
        /// <summary>
        /// Set parameter value.
        /// </summary>
        /// <param name="paramType"></param>
        /// <param name="value"></param>
        public void SetValue(EntityParameterType paramType, object value)
        {
            // Branches on paramType, not on Type, and leaves Type unchanged: calling it with
            // Double on an Int parameter fills DoubleValue while GetValue keeps returning
            // IntValue.
            if (paramType == EntityParameterType.Int)
            {
                this.m_intValue = (int)value;
            }
            else if (paramType == EntityParameterType.Double)
            {
                this.m_doubleValue = (double)value;
            }
            else if (paramType == EntityParameterType.Boolean)
            {
                this.m_boolValue = (bool)value;
            }
            else if (paramType == EntityParameterType.Text)
            {
                this.m_stringValue = (string)value;
            }
            else if (paramType == EntityParameterType.DoubleList)
            {
                this.m_doubleList = (double[])value;
            }
            else if (paramType == EntityParameterType.TextList)
            {
                this.m_stringList = (string[])value;
            }
            else
            {
                this.m_stringValue = (string)value;
            }
        }
        /// <summary>
        /// Parametercode as ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (m_code == null)
            {
                return "";
            }
            return m_code;
        }

        /// <summary>
        /// Function to return de system type
        /// </summary>
        /// <returns></returns>
        public System.Type GetSystemType()
        {
            // Text is tested before Boolean here, unlike in GetValue, but each type still reaches
            // exactly one branch; unmatched types report Double although their value lives in
            // StringValue.
            if (this.m_type == EntityParameterType.Int)
            {
                return typeof(Int32);
            }
            else if (this.m_type == EntityParameterType.Double)
            {
                return typeof(Double);
            }
            else if (this.m_type == EntityParameterType.Text)
            {
                return typeof(String);
            }
            else if (this.m_type == EntityParameterType.Boolean)
            {
                return typeof(Boolean);
            }
            else if (this.m_type == EntityParameterType.DoubleList)
            {
                return typeof(Double[]);
            }
            else if (this.m_type == EntityParameterType.TextList)
            {
                return typeof(String[]);
            }
            else
            {
                return typeof(Double);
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
        /// <summary>
        /// Type of parameter input check datatype
        /// </summary>
        public EntityParameterType Type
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
        /// Value of the parameter
        /// </summary>
        public int IntValue
        {
            // These typed accessors read and write their field directly whatever Type is, so they
            // can hold values that GetValue never returns.
            get
            {
                return this.m_intValue;
            }
            set
            {
                m_intValue = value;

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
            // Accepts null, which replaces the default one-element array; GetValue then returns
            // null for a DoubleList parameter.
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
        /// Formula of the parameter
        /// </summary>
        internal string Formula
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
        /// Input of the parameter
        /// </summary>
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
    }
}
