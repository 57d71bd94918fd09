/*
 * Joins straight pipe to pipe with a two-port coupling. It applies only when PART1 is in the
 * Transport domain, RESCONN already has DIA2, PART1's material Code equals MAT2's, and AANSL2 is
 * null. GetCouplings queries couplings for RESCONN's dimension and narrows them by material, port
 * count, pressure increment and dimension. PutCoupling appends the first one, entering at a port
 * whose connection method fits PART1's material. An empty result or an unfitting part is reported
 * through ShowError. Gevonden tells afterwards whether any coupling was found.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using DecisionModel.Verloop;
using DecisionModel.ErrorEvent;
using DecisionModel.IOClasses;
using DecisionModel.Resultaat;

namespace DecisionModel.RechteBuisOpBuisVerbinding
{
	public class KoppelingProcedure
	{
        public Obsatia.Technics.Catalog.ShapeDimension DIA2;
        public Obsatia.Technics.Catalog.Material MAT2;
        public Obsatia.Technics.Catalog.ConnectionMethod AANSL2;
        public Obsatia.Technics.Catalog.PressureIncrement DT1;
        public NlSfb NLSFB1;
        public ApplicationCode APPCODE1;
        public PipeSystem LS1;
        public Obsatia.Technics.Catalog.Connector RESCONN;
        public ResultaatLijst RESLIST;
        public ErrorAsker ErrorAsker;
        public Part PART1;

		public KoppelingProcedure()
		{
		}

        public ReducerMaterialController FittingMaterialController = new ReducerMaterialController();
        public KoppelingController KoppelingController = new KoppelingController();
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();

		#region Main

		public void Run()
		{
			Parts = null;
			if (!Applies())
				return;

			GetCouplings();
			if (Parts.Count == 0)
			{
				ShowError();
				return;
			}

			if (!PutCoupling())
            {
                ShowError();
                return;
            }
		}

		bool Applies()
		{
			if (PART1.Domain.Code != Domain.Transport.Code)
				return false;

			if (RESCONN.Dimension != DIA2)
				return false;

			if (PART1.Material.Code != MAT2.Code)
				return false;

			if (AANSL2 != null)
				return false;

			return true;
		}

        #endregion

        #region GetCouplings

        private Obsatia.Technics.Catalog.PartCollection Parts;
		
		/// <summary>
		/// The filters run back to back without checking Count. Only FilterPressureIncrement
		/// returns early on an empty list, and Run checks Count once at the end.
		/// </summary>
		void GetCouplings()
		{
			KoppelingController.Dimension = RESCONN.Dimension;
            KoppelingController.PipeSystem = LS1;
			KoppelingController.Manufacturer = LS1 != null ? LS1.Manufacturer : null;
			
			Parts = KoppelingController.GetParts();
            FilterMaterial();
            FilterNumberOfConnectors();
            FilterPressureIncrement();
			FilterDimension();
		}

		DecisionModel.Selectie.PartSelector PartSelector = new DecisionModel.Selectie.PartSelector();

		void FilterMaterial()
		{
			Material material = GetFittingMaterial();
			if (material == null)
				return;

			PartSelector.Specification = new DecisionModel.Selectie.MaterialSpecification(material);
			PartSelector.Parts = Parts;
			PartSelector.RemoveUnselected();
		}

		Material GetFittingMaterial()
		{
			FittingMaterialController.PipeSystem = LS1;
			FittingMaterialController.NLSFB = NLSFB1;
			FittingMaterialController.APPCODE = APPCODE1;
			// DIA2 is used here; Applies has already required it to equal RESCONN's dimension.
			FittingMaterialController.Dimension = DIA2;
			return FittingMaterialController.GetFromPipeSystem();
		}

		void FilterNumberOfConnectors()
        {
            PartSelector.Specification = new DecisionModel.Selectie.NumberOfPortsSpecification(2);
            PartSelector.Parts = Parts;
            PartSelector.RemoveUnselected();
        }
        
        void FilterPressureIncrement()
        {
            if (Parts.Count == 0)
                return;

            DruktrapFilter.DTSYS = DT1;
            DruktrapFilter.DTAPP = PART1 != null ? PART1.PressureIncrement : null;
            DruktrapFilter.AANSL = RESCONN != null ? RESCONN.ConnectionMethod : null;
            DruktrapFilter.DIA = RESCONN != null ? RESCONN.Dimension : ShapeDimension.Null;
            DruktrapFilter.Parts = Parts;
            DruktrapFilter.FilterPressureIncrement();
        }

		void FilterDimension()
		{
			PartSelector.Parts = Parts;
			PartSelector.Specification = new DecisionModel.Selectie.DimensionSpecification(RESCONN.Dimension);
			PartSelector.RemoveUnselected();
		}

		#endregion

		#region PutCoupling

          Part KOPDEF;
          int NRKOP1;
          int NRKOP2;

        bool PutCoupling()
        {
            // Run has checked Count before this call, so Parts[0] exists.
            KOPDEF = Parts[0];
            NRKOP1 = FindNRKOP1();
            if (NRKOP1 == 0)
                return false;

            NRKOP2 = FindNRKOP2();
            if (NRKOP2 == 0)
                return false;

            RESLIST.Append(
                NRKOP1,
                KOPDEF,
                NRKOP2);
            RESCONN = RESLIST.EndConnector;

            return true;
        }

        int FindNRKOP1()
        {
            // The entry port is the first connector whose connection method fits PART1's material.
            // Connectors without a method are skipped. A result of 0 makes Run show the error.
            foreach (Obsatia.Technics.Catalog.Connector connector in KOPDEF.Connectors)
            {
                if (connector.ConnectionMethod != null)
                {
                    if (connector.ConnectionMethod.FitsOnMaterial(PART1.Material))
                        return connector.Port;
                }
            }
            return 0;
        }

        int FindNRKOP2()
        {
            // The exit port is any other port. For example, ports 1 and 2 where only port 2 fits
            // give NRKOP1 = 2 and NRKOP2 = 1.
            foreach (Obsatia.Technics.Catalog.Connector connector in KOPDEF.Connectors)
            {
                if (connector.Port != NRKOP1)
                    return connector.Port;
            }
            return 0;
        }

        #endregion

        public bool Gevonden()
		{
			// Returns false if the last Run did not reach GetCouplings, because Parts is still null
			// then.
			return (Parts != null && Parts.Count != 0);
		}

		#region ShowError

        void ShowError()
        {
            // Nothing is shown when no ErrorAsker is set. The message is built from MAT2's
            // description and DIA2's text.
            if (ErrorAsker != null)
            {
                string msg =
                    string.Format(DecisionModel.Resources.NoCouplingForConnectionMethodSizeFound,
                                  MAT2.Description,
                                  DIA2.ToString());
                ErrorAsker.ShowMessage(msg);
            }
        }

		#endregion
	}
}
