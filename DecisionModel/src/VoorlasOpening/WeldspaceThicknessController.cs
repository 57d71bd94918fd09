/*
 * Looks up the weld-gap thickness for a material and diameter in the material size data, or
 * returns TestWeldSpaceThickness when Test is set. A diameter that is not found gives 0.0, which
 * the procedure treats as no gap.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace DecisionModel.VoorlasOpening
{
    public class WeldspaceThicknessController
    {
        public ShapeDimension DIA2;
        public Material MAT2;

        public bool Test;
        public double TestWeldSpaceThickness;

        public double GetWeldSpaceThickness()
        {
            if (Test)
            {
                return TestWeldSpaceThickness;
            }
            MaterialSizesController materialSizesController = new MaterialSizesController();
            Diameter diameter = materialSizesController.GetDiameter(0, MAT2.Code, DIA2.Diameter);
            if (diameter == null)
            {
                return 0.0;
            }

            return diameter.WeldSpaceThickness;
        }
    }
}
