using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solutions
{
    /// <summary>
    /// Class which represents the error which can occur in the composite solution algorithm when a segment can not be replaced by a part.
    /// </summary>
    public class MaterialError : CompositionError
    {

        private Material m_pipeMaterial;
        private ShapeDimension m_dimension;

        private MaterialErrorType m_errorType;
        /// <summary>
        /// Gets the type of this segment error.
        /// </summary>
        public MaterialErrorType ErrorType
        {
            get
            {
                return m_errorType;
            }
        }

        /// <summary>
        /// Initializes a new instance of the MaterialError class.
        /// </summary>
        /// <param name="pipeMaterial">The material from the pipe in the segment.</param>
        /// <param name="dimension">The dimension on the connector from the previous part which is connected with the segment.</param>
        /// <param name="errorType">>The type of this segment error.</param>
        public MaterialError(Material pipeMaterial, ShapeDimension dimension, MaterialErrorType errorType)
        {
            m_pipeMaterial = pipeMaterial;
            m_dimension = dimension;
            m_errorType = errorType;
        }

        /// <summary>
        /// Converts this error to a string.
        /// </summary>
        /// <remarks>
        /// Is used to display the error in the event log.
        /// </remarks>
        /// <returns></returns>
        public override string ToString()
        {
            // A null material throws. The error type is not part of the text.
            return m_pipeMaterial.Description + " " + m_dimension.ToString();
        }
    }
}
