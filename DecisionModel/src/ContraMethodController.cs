/*
 * Collects the catalog connection methods that can pair with a given contra-method. With
 * TestMethod set, the result is just that method. Otherwise it loads the methods for the
 * dimension's size, narrowed by Material when one is set, and keeps those whose own ContraMethod
 * code equals ContraMethod's code. A null ContraMethod therefore yields an empty collection.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Geometry;

namespace DecisionModel
{
    public class ContraMethodController
    {

        public Material Material;
        public ShapeDimension Dimension;
        public ConnectionMethod ContraMethod;
        public ConnectionMethod TestMethod;

        public ConnectionMethodCollection GetConnnectionMethods()
        {
            ConnectionMethodCollection contraConnectionMethods = new ConnectionMethodCollection();

            if (TestMethod != null)
            {
                contraConnectionMethods.Add(TestMethod);
            }
            else
            {
                // Haal de aansluitmethode op via het aansluit contra principe
                ConnectionMethodController connectionMethodController = new ConnectionMethodController();
                ConnectionMethodCollection connectionMethods;

                if (Material != null)
                {
                    // Dimension must be non-null on both branches, because GetSize is called on
                    // it.
                    connectionMethods = connectionMethodController.getConnectionMethodCollection(Material, Dimension.GetSize());
                }
                else
                {
                    connectionMethods = connectionMethodController.getConnectionMethodCollection(Dimension.GetSize());
                }

                // Kijk nu of contra-aansluitmethoden uit de catalogus voldoen
                foreach (ConnectionMethod connectionMethod in connectionMethods)
                {
                    if (connectionMethod.ContraMethod != null && ContraMethod != null
                        && connectionMethod.ContraMethod.Code == ContraMethod.Code)
                    {
                        contraConnectionMethods.Add(connectionMethod);
                    }
                }                
            }
            return contraConnectionMethods;
        }
    }
}
