/*
 * Finds parts from the default connection method of the requested pipe material and passes them to
 * AddChecked, whose result it returns. The actual part search is done by the base class's
 * GetConnectionParts.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.Catalog.Solution
{
    internal class PipeMaterialSolver : ConnectionMethodSolver
    {
        public override bool GetSilent(PartCollection partsPassed, PartType partType,
            ConnectionMethod aansluitMethode,
            ConnectionMethod contraMethode,
            ShapeDimension dimension,
            SplittingSort nodeSort,
            PressureIncrement pressureIncrement,
            double angle,
            PipeSystem pipeSystem,
            PartFamily partFamily,
            ShapeDimension branchDimension,
            ShapeDimension outputDimension,
            Material pipeMaterial,
            bool verticalPart,
            bool risingPart,
            bool rectangularToRound,
            SubType subType,
            SewerTurn sewerTurn)
        {

            partsPassed.Clear();
            // Non-round dimensions, such as rectangular ones, switch the lookup to generic parts.
            // dimension must not be null here.
            bool generic = !dimension.IsRound();

            // The lookup always uses angle 0. The real angle only reaches AddChecked.
            PartCollection genericParts = GetMaterialParts(pipeSystem, dimension, pipeMaterial, branchDimension, 0d,
                partFamily, partType, generic, outputDimension, subType, sewerTurn);

            return AddChecked(partsPassed, genericParts, pressureIncrement, dimension, branchDimension, outputDimension, angle, pipeSystem, aansluitMethode, contraMethode);

        }

        private PartCollection GetMaterialParts(PipeSystem pipeSystem, ShapeDimension inputDimension, Material material, ShapeDimension branchDimension, double angle, PartFamily partFamily, PartType type, bool generic, ShapeDimension outputDimension, SubType subType, SewerTurn sewerTurn)
        {
            PartCollection parts = new PartCollection();

            ConnectionMethodController cmc = new ConnectionMethodController();
            // Only the first default method of the material is used. When there is none, an empty
            // collection goes on to AddChecked.
            ConnectionMethodCollection methods = cmc.getDefaultConnectionMethod(material);

            if (methods != null && methods.Count > 0)
            {
                parts = GetConnectionParts(pipeSystem, inputDimension, methods[0], branchDimension, angle, partFamily, type, generic, outputDimension, subType, sewerTurn);
            }

            return parts;
        }
    }
}
