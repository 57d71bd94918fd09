/*
 * Declares pipe-system lookups by several key combinations, a code-from-description lookup, and
 * filling a WinForms combo box from a collection. NlSfb and PipeDefinition are settable state on
 * the controller.
 */
namespace Obsatia.Technics.Catalog.Preferences
{
    using System.Windows.Forms;

    /// <summary>
    /// An unset value defaults to Diameter, the zero member.
    /// </summary>
    public enum MaterialSizeType
    {
        Diameter,
        Width,
        Height,
    }

    public interface IPipeSystemController
    {
        PipeSystemCollection getPipeSystemCollection(ConnectionMethod connectionMethod, PartType partType);

        PipeSystemCollection getPipeSystemCollection(PipeDefinition pipeDefinition, bool checkForRevit = false);

        PipeSystemCollection getPipeSystemCollection(string disciplineCode, bool checkForRevit = false);

        PipeSystemCollection getPipeSystemCollection(int[] ids);

        PipeSystemCollection getPipeSystemCollection(string nlSFBCode, string fabrikantCode);

        PipeSystemCollection getPipeSystemCollectionForMaterial(string materialCode);

        string GetCodeFromDescription(PipeSystemCollection pipeSystemCollection, string description);

        PipeSystem getPipeSystem(Discipline discipline, PipeDefinition pipe, string pipeSystemCode);

        PipeSystem getPipeSystem(int id, string code);

        /// <summary>
        /// Unlike the lookups, which take every input as a parameter, this property and
        /// PipeDefinition are held on the controller.
        /// </summary>
        NlSfb NlSfb { get; set; }

        PipeDefinition PipeDefinition { get; set; }

        void PipeSystemCollection2Combo(ComboBox cmbBox, PipeSystemCollection pipeSystemCollection, string cSelected);
    }
}
