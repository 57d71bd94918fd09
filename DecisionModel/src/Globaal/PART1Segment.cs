/*
 * A default mechanism with code "h" that applies when PART1's domain code equals the transport
 * domain's code. When it applies, it records itself and then puts a fresh RESCONN from CloneValues
 * in place. The connection method of that RESCONN becomes DFLTAANSL1's contra method when one
 * exists, otherwise DFLTAANSL1 itself. Check returns true either way.
 */
namespace DecisionModel.Globaal
{
    class PART1Segment : DefaultMechanisme
    {
        public PART1Segment(GlobaleProcedure globaleProcedure)
            : base(globaleProcedure)
        {
        }

        protected override string GetCode()
        {
            return "h";

        }

        protected override string GetDescription()
        {
            return Resources.PART1Segment;
        }

        public override bool Check()
        {
            if (Applies())
            {
                AddDefaultMechanisme();
                SetConnectionMethod();
            }
            return true;
        }

        private bool Applies()
        {
            // A missing PART1 or a missing domain both mean the mechanism does not apply.
            if (this.globaleProcedure.PART1 == null)
            {
                return false;
            }
            if (this.globaleProcedure.PART1.Domain == null)
            {
                return false;
            }
            return this.globaleProcedure.PART1.Domain.Code == Obsatia.Technics.Catalog.Domain.Transport.Code;
        }


        private void SetConnectionMethod()
        {
            // With no RESCONN the mechanism has still been recorded by Check, but nothing is
            // changed.
            if (this.globaleProcedure.RESCONN == null)
            {
                return;
            }
            // RESCONN is replaced by the object CloneValues returns before its connection method
            // is set, so the change lands on that returned object.
            this.globaleProcedure.RESCONN = this.globaleProcedure.RESCONN.CloneValues();
            if (this.globaleProcedure.DFLTAANSL1.HasContraMethod())
            {
                this.globaleProcedure.RESCONN.ConnectionMethod = this.globaleProcedure.DFLTAANSL1.ContraMethod;
            }
            else
            {
                this.globaleProcedure.RESCONN.ConnectionMethod = this.globaleProcedure.DFLTAANSL1;
            }
        }
    }
}
