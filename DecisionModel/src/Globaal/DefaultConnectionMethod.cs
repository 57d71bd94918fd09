/*
 * Looks up a default connection method for a pipe system and a shape dimension. Get asks
 * ConnectionMethodController for the entry at the dimension's size and shape value. When that
 * lookup gives nothing, it tries again with size 0 and the same shape value. If both lookups give
 * null, Get returns a new, empty ConnectionMethod, so callers of Get never receive null.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.Globaal
{
    class DefaultConnectionMethod
    {
        private PipeSystem pipeSystem;
        private ShapeDimension dimension;

        public DefaultConnectionMethod(PipeSystem pipeSystem, ShapeDimension dimension)
        {
            this.pipeSystem = pipeSystem;
            this.dimension = dimension;
        }

        public ConnectionMethod Get()
        {
            var connectionMethod = GetFromTable();
            // Both table lookups gave null; the empty ConnectionMethod stands in so Get's result
            // can be used without a null check.
            if (connectionMethod == null)
            {
                connectionMethod = new ConnectionMethod();
            }
            return connectionMethod;
        }

        private ConnectionMethod GetFromTable()
        {
            var connectionMethodController = new ConnectionMethodController();
            var connectionMethod = connectionMethodController.getConnectionMethod(pipeSystem, dimension.GetSize(), dimension.ShapeValue);
            if (connectionMethod == null)
            {
                // This second lookup runs only when the exact-size lookup gave null. It keeps the
                // shape value and replaces only the size with 0.
                connectionMethod = connectionMethodController.getConnectionMethod(pipeSystem, 0, dimension.ShapeValue);
            }
            return connectionMethod;
        }

        private ConnectionMethod GetFromDefaultReducer()
        {
            var nodeImplementationController = new NodeImplementationController();
            var partBases = nodeImplementationController.GetPossiblePartBases(
                pipeSystem,
                "V",
                dimension.GetSize(),
                0,
                0,
                dimension.ShapeValue,
                0,
                false);
            if (partBases.Count == 0)
            {
                return new ConnectionMethod();
            }
            var partBase = partBases[0];
            var connectionMethodController = new ConnectionMethodController();
            for (int i = 1; i < 3; i++)
            {
                var connectionMethod = connectionMethodController.getPartBaseConnectionMethod(i, partBase);
                if (connectionMethod == null)
                {
                    continue;
                }
                if (connectionMethod.FitsOnSegment)
                {
                    return connectionMethod;
                }
            }
            return new ConnectionMethod();
        }
    }
}
