/*
 * For each part whose node implementation is marked General, gives every connector without a
 * dimension the first non-null dimension found among that part's connectors, in connector order.
 * Parts without a node implementation, or with no dimension on any connector, are left unchanged.
 */
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution
{
    class MissingDimensions
    {
        public void Set(PartCollection parts)
        {
            foreach (Part part in parts)
            {
                if (General(part))
                {
                    SetMissingDimensions(part);
                }
            }
        }

        private bool General(Part part)
        {
            if (part.NodeImplementation == null)
            {
                return false;
            }
           return part.NodeImplementation.General;
        }

        private void SetMissingDimensions(Part part)
        {
            ShapeDimension dimension = GetDimension(part);
            if (dimension.IsNull())
            {
                return;
            }
            SetDimension(part, dimension);
        }

        private ShapeDimension GetDimension(Part part)
        {
            // Example: connectors with dimensions null, 50 and 80 give 50, so the first connector
            // becomes 50 and the others keep their values.
            foreach (Connector connector in part.Connectors)
            {
                ShapeDimension dimension = connector.Dimension;
                if (!dimension.IsNull())
                {
                    return dimension;
                }
            }
            return ShapeDimension.Null;
        }

        private void SetDimension(Part part, ShapeDimension dimension)
        {
            foreach (Connector connector in part.Connectors)
            {
                if (connector.Dimension.IsNull())
                {
                    connector.Dimension = dimension;
                }
            }
        }
    }
}
