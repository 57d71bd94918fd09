/*
 * Describes a connection between two adjacent parts that does not work, for error reports. The
 * constructor classifies the pair by which node is a segment and tries to place the error at a
 * connector. The text methods then name a fitting by its manufacturer and article number and a
 * segment by its material, first side before second. Empty virtual detail hooks let
 * NextConnectionFitsError and NextDimensionEqualError append connection method or dimension text.
 */
using System.Text;

using DecisionModel.Resultaat;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.CompositeSolution
{
    /// <summary>
    /// Specifies the next connection error for a solution
    /// </summary>
    public class NextConnectionError : CompositionError
    {
        #region Member variables
        /// <summary>
        /// The first node is stored in the inherited Node property; only the second is kept here.
        /// </summary>
        PartNode m_secondNode;
        NextConnectionErrorType m_errorType;
        #endregion

        #region Constructors

        public NextConnectionError(PartNode firstNode, Connector firstConnector, PartNode secondNode, Connector secondConnector)
        {
            Node = firstNode;
            m_secondNode = secondNode;

            // The type name reads second on first: FittingOnSegment means the first node is a
            // segment and the second a fitting, and SegmentOnFitting the reverse.
            if (firstNode.IsSegment)
            {
                if (secondNode.IsSegment)
                    m_errorType = NextConnectionErrorType.SegmentOnSegment;
                else
                    m_errorType = NextConnectionErrorType.FittingOnSegment;
            }
            else
            {
                if (secondNode.IsSegment)
                    m_errorType = NextConnectionErrorType.SegmentOnFitting;
                else
                    m_errorType = NextConnectionErrorType.FittingOnFitting;
            }


            // Position comes from the first connector when there is one, else from the second, and
            // only from a node whose transform is set. A first connector on an untransformed node
            // leaves Position unset without trying the second.
            if (firstConnector != null)
            {
                if (firstNode.TransformSet)
                    Position = firstNode.GetPosition(firstConnector);
            }
            else
            {
                if (secondConnector != null)
                {
                    if (secondNode.TransformSet)
                        Position = secondNode.GetPosition(secondConnector);
                }
            }

        }
        #endregion

        #region Properties

        /// <summary>
        /// SecondNode
        /// </summary>
        public PartNode SecondNode 
        {
            get { return m_secondNode; }
        }
        public NextConnectionErrorType ErrorType
        {
            get { return m_errorType; }
        }
      
        #endregion

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            StringBuilder message = new StringBuilder();
            // Each case writes the first side, " - ", the second side and a trailing space; a
            // segment side shows its material, a fitting side its manufacturer and article number.
            switch (m_errorType)
            {
                case NextConnectionErrorType.FittingOnFitting:
                    AddFittingOnFittingError(message);
                    break;
                case NextConnectionErrorType.FittingOnSegment:
                    AddFittingOnSegmentError(message);
                    break;
                case NextConnectionErrorType.SegmentOnFitting:
                    AddSegmentOnFittingError(message);
                    break;
                case NextConnectionErrorType.SegmentOnSegment:
                    AddSegmentOnSegmentError(message);
                    break;
            }
            return message.ToString();
        }

        /// <summary>
        /// Add a fittingfitting error test
        /// </summary>
        /// <param name="message">message</param>
        private void AddFittingOnFittingError(StringBuilder message)
        {
            AppendFirstPart(message);
            message.Append(" - ");
            AppendSecondPart(message);
            message.Append(" ");
        }
        /// <summary>
        /// Add a fittingfitting error test
        /// </summary>
        /// <param name="message">message</param>
        private void AddFittingOnSegmentError(StringBuilder message)
        {
            // For a segment first and a fitting second, the text is the segment's material
            // description plus detail, " - ", the fitting's manufacturer description, a space, its
            // article number plus detail, then a space.
            AppendFirstMaterial(message);
            message.Append(" - ");
            AppendSecondPart(message);
            message.Append(" ");
        }
        /// <summary>
        /// Add a segmentfitting error test
        /// </summary>
        /// <param name="message">message</param>
        private void AddSegmentOnFittingError(StringBuilder message)
        {
            AppendFirstPart(message);
            message.Append(" - ");
            AppendSecondMaterial(message);
            message.Append(" ");
        }
        /// <summary>
        /// Add a fittingfitting error test
        /// </summary>
        /// <param name="message">message</param>
        private void AddSegmentOnSegmentError(StringBuilder message)
        {
            AppendFirstMaterial(message);
            message.Append(" - ");
            AppendSecondMaterial(message);
            message.Append(" ");
        }

        /// <summary>
        /// Converts the solution to the descriptive values of the connection error
        /// </summary>
        /// <returns>string</returns>
        public string FirstString()
        {
            // Gives the first side alone, without separator or trailing space, choosing material
            // or part text by the same classification as ToString.
            StringBuilder message = new StringBuilder();
            switch (m_errorType)
            {
                case NextConnectionErrorType.FittingOnFitting:     
                    AppendFirstPart(message);
                    break;
                case NextConnectionErrorType.FittingOnSegment:     
                    AppendFirstMaterial(message);
                    break;
                case NextConnectionErrorType.SegmentOnFitting:     
                    AppendFirstPart(message);
                    break;
                case NextConnectionErrorType.SegmentOnSegment:     
                    AppendFirstMaterial(message);
                    break;
            }
            return message.ToString();
        }
        /// <summary>
        /// Converts the solution to the descriptive values of the connection error
        /// </summary>
        /// <returns>string</returns>
        public string SecondString()
        {
            // Gives the second side alone; FittingOnSegment and FittingOnFitting describe a
            // fitting second, the other two a segment.
            StringBuilder message = new StringBuilder();
            switch (m_errorType)
            {
                case NextConnectionErrorType.FittingOnFitting:
                    AppendSecondPart(message);
                    break;
                case NextConnectionErrorType.FittingOnSegment:
                    AppendSecondPart(message);
                    break;
                case NextConnectionErrorType.SegmentOnFitting:
                    AppendSecondMaterial(message);
                    break;
                case NextConnectionErrorType.SegmentOnSegment:
                    AppendSecondMaterial(message);
                    break;
            }
            return message.ToString();
        }
        /// <summary>
        /// Appends the description of the first part
        /// </summary>
        /// <param name="message"></param>
        private void AppendFirstPart(StringBuilder message)
        {
            // The part text is the manufacturer description, a space and the article number, then
            // whatever the subclass detail hook appends.
            message.Append(Node.Part.Manufacturer.Description);
            message.Append(" ");
            message.Append(Node.Part.ArticleNr);
            AppendFirstPartDetail(message);
        }
        /// <summary>
        /// Empty here, so a plain NextConnectionError shows no connector detail; subclasses
        /// override it to add text after the article number.
        /// </summary>
        protected virtual void AppendFirstPartDetail(StringBuilder message)
        {
        }
        /// <summary>
        /// Appends the description of the second part
        /// </summary>
        /// <param name="message"></param>
        private void AppendSecondPart(StringBuilder message)
        {
            message.Append(m_secondNode.Part.Manufacturer.Description);
            message.Append(" ");
            message.Append(m_secondNode.Part.ArticleNr);
            AppendSecondPartDetail(message);
        }
        protected virtual void AppendSecondPartDetail(StringBuilder message)
        {
        }
        /// <summary>
        /// The material text is the material description followed by the detail hook, with no
        /// separator of its own; overrides add their own leading space.
        /// </summary>
        private void AppendFirstMaterial(StringBuilder message)
        {
            message.Append(Node.Part.Material.Description);
            AppendFirstMaterialDetail(message);
        }
        protected virtual void AppendFirstMaterialDetail(StringBuilder message)
        {
        }
        private void AppendSecondMaterial(StringBuilder message)
        {
            message.Append(m_secondNode.Part.Material.Description);
            AppendSecondMaterialDetail(message);
        }
        protected virtual void AppendSecondMaterialDetail(StringBuilder message)
        {
        }

    }
}
