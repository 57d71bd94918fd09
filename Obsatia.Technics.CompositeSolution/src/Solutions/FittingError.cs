using System.Text;

using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solutions
{
    /// <summary>
    /// Represents an error that can occur during fitting.
    /// </summary>
    public class FittingError : CompositionError
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the FittingError class.
        /// </summary>
        /// <param name="errorType"></param>
        /// <param name="partType"></param>
        /// <param name="pi"></param>
        /// <param name="inputDimension"></param>
        /// <param name="branchDimension"></param>
        /// <param name="outputDimension"></param>
        /// <param name="angle"></param>
        /// <param name="portInterpretation"></param>
        public FittingError(
            FittingErrorType errorType,
            PartType partType,
            PressureIncrement pi,
            ShapeDimension inputDimension,
            ShapeDimension branchDimension,
            ShapeDimension outputDimension,
            double angle,
            Interpretation portInterpretation)
        {
            m_errorType = errorType;
            m_partType = partType;
            m_pi = pi;
            m_inputDimension = inputDimension;
            m_branchDimension = branchDimension;
            m_outputDimension = outputDimension;
            m_angle = angle;
            m_portInterpretation = portInterpretation;
        }

        #endregion

        #region Properties Read Only

        /// <summary>
        /// Gets the type of this fitting error.
        /// </summary>
        public FittingErrorType ErrorType
        {
            get
            {
                return m_errorType;
            }
        }

        /// <summary>
        /// Gets the part type for which no part can be found in the catalog.
        /// </summary>
        public PartType PartType
        {
            get
            {
                return m_partType;
            }
        }

        /// <summary>
        /// Gets the pressure increment.
        /// </summary>
        public PressureIncrement Pi
        {
            get
            {
                return m_pi;
            }
        }

        /// <summary>
        /// Gets the dimension of the input connector.
        /// </summary>
        public ShapeDimension InputDimension
        {
            get
            {
                return m_inputDimension;
            }
        }

        /// <summary>
        /// Gets the dimension of the branch connector.
        /// </summary>
        public ShapeDimension BranchDimension
        {
            get
            {
                return m_branchDimension;
            }
        }

        /// <summary>
        /// Gets the dimension of the output connector.
        /// </summary>
        public ShapeDimension OutputDimension
        {
            get
            {
                return m_outputDimension;
            }
        }

        /// <summary>
        /// Gets the angle between the branch and the input or output connector.
        /// </summary>
        public double Angle
        {
            get
            {
                return m_angle;
            }
        }

        /// <summary>
        /// Gets a value indicating wether the connector direction is interpreted as input or output.
        /// </summary>
        public Interpretation PortInterpretation
        {
            get
            {
                return m_portInterpretation;
            }
        }


        #endregion

        /// <summary>
        /// Converts this error to a string.
        /// </summary>
        /// <remarks>
        /// Is used to display the error in the event log.
        /// </remarks>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder b = new StringBuilder();
            // A null part type or pressure increment, and a null or unset dimension, is left out.
            // Every part that is added is separated from the one before it by a single space.
            if (m_partType != null)
            {
                b.Append(m_partType.Description);
            }

            // A pressure increment with an empty description adds nothing, not even a separator.
            if (m_pi != null && m_pi.Description != "")
            {
                if (b.Length > 0)
                {
                    b.Append(" ");
                }
                b.Append(m_pi.Description);
            }

            // The dimensions default to ShapeDimension.Null, but the constructor overwrites them.
            // Passing a null reference for a struct-like dimension would throw here if the type is
            // a class.
            if (!m_inputDimension.IsNull())
            {
                if (b.Length > 0)
                {
                    b.Append(" ");
                }
                b.Append(m_inputDimension.ToString());
            }

            if (!m_branchDimension.IsNull())
            {
                if (b.Length > 0)
                {
                    b.Append(" ");
                }
                b.Append(m_branchDimension.ToString());
            }

            if (!m_outputDimension.IsNull())
            {
                if (b.Length > 0)
                {
                    b.Append(" ");
                }
                b.Append(m_outputDimension.ToString());
            }

            // An angle of exactly 0 is treated as absent. Any other value, including a negative
            // one, is printed with the current culture's formatting.
            if (m_angle != 0)
            {
                b.Append(" (< ");
                b.Append(m_angle.ToString());
                b.Append(" )");
            }

            return b.ToString();
        }

        private FittingErrorType m_errorType;
        private PartType m_partType;
        private PressureIncrement m_pi;
        private ShapeDimension m_inputDimension = ShapeDimension.Null;
        private ShapeDimension m_branchDimension = ShapeDimension.Null;
        private ShapeDimension m_outputDimension = ShapeDimension.Null;
        private double m_angle;
        private Interpretation m_portInterpretation;
    }
}
