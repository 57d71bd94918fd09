namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// A connection method family.
    /// </summary>
    public class ConnectionMethodFamily
    {
        #region Fields
        private int m_port;
        private ParameterLinkCollection m_parameterLinkCollection;
        #endregion
        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port { get { return this.m_port; } set { this.m_port = value; } }
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public string Code { get { return this.m_code; } set { this.m_code = value; } }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get { return this.m_name; } set { this.m_name = value; } }
        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path { get { return this.m_path; } set { this.m_path = value; } }
        /// <summary>
        /// Gets or sets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        public string TypeName { get { return this.m_typeName; } set { this.m_typeName = value; } }
        /// <summary>
        /// Unlike the other string properties, this one defaults to null rather than empty.
        /// </summary>
        public string TypeNameLI { get; set; }
        /// <summary>
        /// Gets or sets the rotation XYZ.
        /// </summary>
        /// <value>The rotation XYZ.</value>
        public string RotationXYZ { get { return this.m_rotationXYZ; } set { this.m_rotationXYZ = value; } }

        public int ElementIdInt { get { return this.m_elementIdInt; } set { this.m_elementIdInt = value; } }

        /// <summary>
        /// Assigning null throws NullReferenceException, because the flag is set on the new value.
        /// </summary>
        public ParameterLinkCollection ParameterLinkCollection { get { return this.m_parameterLinkCollection; }
            set 
            { 
                this.m_parameterLinkCollection = value; 
                // A newly assigned collection is marked as not yet evaluated, so its parameters
                // are worked out again.
                this.m_parameterLinkCollection.ParametersEvaluated = false;
            } 
        }

        /// <summary>
        /// Clones the values.
        /// </summary>
        public ConnectionMethodFamily CloneValues()
        {
            // This is a shallow copy: the clone shares the same ParameterLinkCollection instance,
            // and the setter is not run, so the evaluated flag is not reset.
            return this.MemberwiseClone() as ConnectionMethodFamily;
        }

        #region private var

        private string m_code = string.Empty;
        private string m_name = string.Empty;
        private string m_path = string.Empty;
        private string m_typeName = string.Empty;
        private string m_rotationXYZ = string.Empty;
        /// <summary>
        /// -1 is the default before an element id is assigned.
        /// </summary>
        private int m_elementIdInt = -1;    
        #endregion
    }
}
