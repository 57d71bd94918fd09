/*
 * Contract for SubType data: lookups by id and code or description, collections per PartType
 * optionally narrowed by Domain, node implementations or NlSfb, a segment subtype from a
 * PipeDefinition and flexible flag, a subtype's Interpretation, and ComboBox filling;
 * ManufacturerFilter is settable state on the implementer.
 */
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog
{
    public interface ISubTypeController
    {
        SubTypeCollection getFamilySubTypeCollection(Domain domain, PartType partType);
        SubTypeCollection getFamilySubTypeCollection(PartType partType);
        SubType getSegmentType(Preferences.PipeDefinition pipeDefinition, bool flexible);

        SubType getSubType(int id, string code);
        SubTypeCollection getSubTypeCollection(PartType partType);
        /// <summary>
        /// Same filter, with the PartType given as an object or as its code string.
        /// </summary>
        SubTypeCollection getSubTypeCollection(PartType partType, NodeImplementationCollection nodeImplementationCollection);
        SubTypeCollection getSubTypeCollection(string partTypeCode, NodeImplementationCollection nodeImplementationCollection);
        Interpretation GetSubTypeInterpretation(SubType subType);
        SubTypeCollection getSubTypeNlSfbCollection(PartType partType, NlSfb nlSfb); 
        SubTypeCollection getValidSubTypeCollection(PartType partType);
        SubType getSubTypeFromDescription(string description);

        Manufacturer ManufacturerFilter { get; set; }
        void SubTypeCollection2Combo(ComboBox cmbBox, SubTypeCollection subTypeCollection, string cSelected);
    }
}
