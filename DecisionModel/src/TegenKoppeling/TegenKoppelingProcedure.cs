/*
 * Tries to append a copy of PART1 to RESLIST at the open end RESCONN, reaching dimension DIA2 on
 * material MAT2. Run returns early on missing input, on a set AANSL2, or when RESCONN's method
 * fits on a segment, and acts only for the listed type codes. SetSelf clones PART1, finds its
 * connector numbers and checks the far connector. It then appends an optional gasket and the copy,
 * moving RESCONN along. Done reports whether anything was appended.
 */
using System;
using System.Linq;

using Obsatia.Technics;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

using DecisionModel.Resultaat;

namespace DecisionModel.TegenKoppeling
{
	public class TegenKoppelingProcedure
	{
		#region Fields...
        public ResultaatLijst RESLIST;
        public Connector RESCONN;
        public Part PAKDEF;
        public ShapeDimension DIA2;
        public PipeMaterial MAT2;
        public ConnectionMethod AANSL2; // Intern
        public Part PART1;
		
		/// <summary>
		/// False after every Run that appended nothing.
		/// </summary>
		public bool Done;

        private Part KOPDEF;
        private int NRAPP;
        private int NRNOTAPP;

		#endregion
		
		#region Methods...

        public void Run()
        {
            Done = false;

            if (DIA2.IsNull())
                return;
            if (MAT2 == null)
                return;
            if (AANSL2 != null)
                return;
            if (RESCONN.ConnectionMethod.FitsOnSegment)
                return;

            Reset();

            switch (PART1.Type.Code)
            {
                case "V":
                case "VK":
                case "K":
                    SetSelf();
                    return;
            }
        }

        private void Reset()
        {
            NRAPP = 0;
            NRNOTAPP = 0;
            KOPDEF = null;
        }

        private void SetSelf()
        {
            SetKOPDEF();
            SetNRAPP();
            if (!CheckConnectors())
                return;

            PutGasket();
            PutCoupling();

            Done = true;
        }

        private void SetKOPDEF()
        {
            KOPDEF = PART1.CloneValues();
        }

        /// <summary>
        /// Both numbers stay 0 unless SetFittingNRAPP returns true, and CheckConnectors rejects 0.
        /// </summary>
        private void SetNRAPP()
        {
            NRAPP = 0;
            NRNOTAPP = 0;

            AppConnector controller = new AppConnector();
            controller.RESCONN = RESCONN;
            controller.PART = KOPDEF;

            // Een mof de op zichzelf past.
            // INFO : niet door voorselektie methode, omdat alle mof/nippel opties niet in BLDVWS zitten.
            if (controller.SetFittingNRAPP())
            {
                NRAPP = controller.NRAPP;
                NRNOTAPP = controller.NRNOTAPP;
            }
        }

        private bool CheckConnectors()
        {

            if (KOPDEF == null)
                return false;
            if (NRAPP == 0)
                return false;
            if (NRNOTAPP == 0)
                return false;

            // Reads connector NRNOTAPP from PART1, whose values KOPDEF copies; its dimension must
            // equal DIA2 and its method must fit MAT2.
            Connector connector = PART1.GetConnector(NRNOTAPP);
            if (connector.Dimension != DIA2)
                return false;

            if (!connector.ConnectionMethod.FitsOnMaterial(MAT2))
                return false;

            return true;
        }

        /// <summary>
        /// A gasket goes in only when PAKDEF exists and both RESCONN and KOPDEF's connector NRAPP
        /// call for one.
        /// </summary>
        private void PutGasket()
        {
            if (PAKDEF == null)
                return;
            if (!RESCONN.Gasket)
                return;
            if (!KOPDEF.GetConnector(NRAPP).Gasket)
                return;

            // After the gasket, RESCONN becomes the gasket's connector 2, so the coupling follows
            // it.
            RESLIST.Append(1, PAKDEF, 2);
            RESCONN = PAKDEF.GetConnector(2);
        }

        private void PutCoupling()
        {
            RESLIST.Append(NRAPP, KOPDEF, NRNOTAPP);
            // Leaves RESCONN at the list's new end for the caller.
            RESCONN = RESLIST.EndConnector;
        }
		#endregion
	}
}
