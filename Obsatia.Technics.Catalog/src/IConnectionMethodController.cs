/*
 * Contract for resolving ConnectionMethod entries and collections from a component part and port,
 * id and code, description, node implementation, material, pipe system or diameter, and for
 * filling a ComboBox; FitsOnSegment, PartType, Shape and SupportConnection are settable state held
 * by the implementer.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    public interface IConnectionMethodController
    {
        void ConnectionMethodCollection2Combo(ComboBox cmbBox, ConnectionMethodCollection connectionMethodCollection, string cSelected);
        bool FitsOnSegment { get; set; }

        ConnectionMethod getConnectionMethod(ComponentPart componentPart, int portNr);
        ConnectionMethod getConnectionMethod(int id, string code, bool getContraMethod);
        ConnectionMethod getConnectionMethodFromDescription(string description);
        /// <summary>
        /// These three overloads widen the node-implementation and diameter lookup by adding
        /// subType and then a port number.
        /// </summary>
        ConnectionMethod getConnectionMethod(NodeImplementation nodeImplementation, double diameter);
        ConnectionMethod getConnectionMethod(NodeImplementation nodeImplementation, double diameter, SubType subType);
        ConnectionMethod getConnectionMethod(NodeImplementation nodeImplementation, int portNr, double diameter, SubType subType);
        /// <summary>
        /// The collection overloads differ only in their key: material, material with diameter,
        /// node implementations, pipe system or diameter.
        /// </summary>
        ConnectionMethodCollection getConnectionMethodCollection(Material material);
        ConnectionMethodCollection getConnectionMethodCollection(Material material, double diameter);
        ConnectionMethodCollection getConnectionMethodCollection(NodeImplementationCollection nodeImplementationCollection);
        ConnectionMethodCollection getConnectionMethodCollection(Preferences.PipeSystem pipeSystem);
        ConnectionMethodCollection getConnectionMethodCollection(double diameter);
        /// <summary>
        /// Returns a collection although the name is singular.
        /// </summary>
        ConnectionMethodCollection getDefaultConnectionMethod(Material material);

        /// <summary>
        /// Connection method on a specific partbase
        /// </summary>
        /// <remarks>
        /// Created  : 13-03-2015
        /// </remarks>
        ConnectionMethod getPartBaseConnectionMethod(int port, PartBase partBase);

        /// <summary>
        /// Maps an id and code pair to an int, not to a ConnectionMethod object.
        /// </summary>
        int getRvtConTypeForConnectionMethod(int id, string code);
        PartType PartType { get; set; }
        Shape Shape { get; set; }
        bool SupportConnection { get; set; }
    }
}
