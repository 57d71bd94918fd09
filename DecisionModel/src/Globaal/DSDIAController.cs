/*
 * Works out a diameter dimension for a part. Only a part whose type code is "POMP" gets a
 * diameter, taken from PumpDiameterController. A missing part or type, an empty code, testing
 * mode, any other code or a zero diameter all give ShapeDimension.Null.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.Globaal
{
    class DSDIAController
    {
        public bool Testing;
        public Part Part;

        public ShapeDimension GetDSDIA()
        {
            if (Part == null)
            {
                return ShapeDimension.Null;
            }
            if (Part.Type == null)
            {
                return ShapeDimension.Null;
            }
            if (Testing || Part.Type.Code == "")
            {
                return ShapeDimension.Null;
            }
            double dsdia = 0;
            if (Part.Type.Code == "POMP")
            {
                var pumpDiameterController = new PumpDiameterController();
                dsdia = pumpDiameterController.GetDiameter(Part);
            }
            if (dsdia == 0)
            {
                return ShapeDimension.Null;
            }
            // The diameter fills the first of the four values, and the other three stay zero.
            return new ShapeDimension(dsdia, 0, 0, 0);
        }
    }
}
