/*
 * Contract for NodeImplementation lookups by id and code, description or an int uitvoering_nr,
 * collections by pipe system, subtype or pipe system code, a preference lookup from sizes, shape
 * value and angle, and ComboBox filling; Diameter, DisablePartFilter, PartType, Shape and SubType
 * are settable state.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    public interface INodeImplementationController
    {
        void Collection2Combo(ComboBox cmbBox, NodeImplementationCollection nodeImplementationCollection, string cSelected);
        Preferences.Diameter Diameter { get;set;}
        bool DisablePartFilter { get; set; }
        NodeImplementation getNodeImplementation(int id, string code);
        NodeImplementation getNodeImplementationFromDescription(string description);
        NodeImplementation getNodeImplementationFromRvtUitvoeringNr(int uitvoering_nr);
        /// <summary>
        /// The pipe system can be given as an object or as its code string.
        /// </summary>
        NodeImplementationCollection getNodeImplementationCollection(Preferences.PipeSystem pipeSystem);
        NodeImplementationCollection getNodeImplementationCollection(SubType subType);
        NodeImplementationCollection getNodeImplementationCollection(string pipeSystemCode);

        /// <summary>
        /// Check if there is a NodeImplementation.
        /// </summary>
        /// <returns>The found NodeImplementation or NULL</returns>
        NodeImplementation GetPreferenceNodeImplementation(Preferences.PipeSystem pipeSystem, string nodeTypeCode, double size1, double size2, double size3, int shapeValue, double angle);


        PartType PartType { get; set; }
        Shape Shape { get; set; }
        SubType SubType { get; set; }
    }
}
