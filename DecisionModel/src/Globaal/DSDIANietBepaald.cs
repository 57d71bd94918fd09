/*
 * A default mechanism with code "g" that fills in the procedure's DSDIA only while it is still
 * Null. It first records itself in the procedure's list of applied defaults. It then asks
 * DSDIAController for PART1's diameter, passing its own testing flag along. Check returns true
 * whether or not the default applied.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.Globaal
{
    class DSDIANietBepaald : DefaultMechanisme
    {
        public bool Testing;

        public DSDIANietBepaald(GlobaleProcedure globaleProcedure)
            : base(globaleProcedure)
        {
        }

        protected override string GetCode()
        {
            return "g";
        }

        protected override string GetDescription()
        {
            return Resources.DSDIANietBepaald;
        }

        public override bool Check()
        {
            if (Applies())
            {
                AddDefaultMechanisme();
                SetDSDIA();
            }
            return true;
        }

        private bool Applies()
        {
            if (!this.globaleProcedure.DSDIA.IsNull())
            {
                return false;
            }
            return true;
        }

        private void SetDSDIA()
        {
            var dsdiaController = new DSDIAController();
            dsdiaController.Part = this.globaleProcedure.PART1;
            dsdiaController.Testing = Testing;
            // The controller can itself return Null, for example for a part that is not a pump, so
            // DSDIA may still be Null after this default has been recorded.
            globaleProcedure.DSDIA = dsdiaController.GetDSDIA();
        }
    }
}
