/*
 * Places a two-port coupling at the open end of the result list when PART1 is in the Transport
 * domain. The public fields are set before Run. Run queries couplings for RESCONN's dimension and
 * the connection method DFLTAANSL1, then narrows them by material, port count, pressure increment,
 * dimension pair and connection-method pair. It stops as soon as no part is left. Otherwise the
 * first remaining part is appended between two of its ports, RESCONN moves to the new end, and
 * IsPut records the result.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;
using DecisionModel.Verloop;
using DecisionModel.ErrorEvent;
using DecisionModel.IOClasses;
using DecisionModel.Resultaat;

namespace DecisionModel.OvergangsKoppeling
{
	public class OvergangsKoppelingKoppeling
	{
        public ConnectionMethod DFLTAANSL1;
        public Obsatia.Technics.Catalog.PressureIncrement DT1;
        public NlSfb NLSFB1;
        public ApplicationCode APPCODE1;
        public PipeSystem LS1;
        public Obsatia.Technics.Catalog.Connector RESCONN;
        public ResultaatLijst RESLIST;
        public ErrorAsker ErrorAsker;
        public Part PART1;
        public bool IsPut;

		public OvergangsKoppelingKoppeling()
		{
		}

        public ReducerMaterialController FittingMaterialController = new ReducerMaterialController();
        public KoppelingController KoppelingController = new KoppelingController();
        public DruktrapFilter DruktrapFilter = new DruktrapFilter();

        #region Main

		public void Run()
		{
            // IsPut is reset first, so a Run that stops early never reports an earlier placement.
            IsPut = false;
            if (!Applies())
                return;

            if (!GetCouplings())
                return;

            IsPut = PutCoupling();
		}

		bool Applies()
		{
			if (PART1.Domain.Code != Domain.Transport.Code)
				return false;

			return true;
		}

        #endregion

        #region GetCouplings

        private Obsatia.Technics.Catalog.PartCollection Parts;

        /// <summary>
        /// Each filter narrows the shared Parts. Checking Count after every step ends the chain
        /// early and guarantees that PutCoupling can read Parts[0].
        /// </summary>
        bool GetCouplings()
        {
            GetParts();
            if (Parts.Count == 0)
                return false;

            FilterMaterial();
            if (Parts.Count == 0)
                return false;

            FilterNumberOfConnectors();
            if (Parts.Count == 0)
                return false;

            FilterPressureIncrement();
            if (Parts.Count == 0)
                return false;
            
            FilterDimensions();
            if (Parts.Count == 0)
                return false;
         
            FilterConnectionMethods();
            if (Parts.Count == 0)
                return false;

            return true;
        }

        void GetParts() 
        {
            KoppelingController.Dimension = RESCONN.Dimension;
            KoppelingController.ConnectionMethod = DFLTAANSL1;
            KoppelingController.PipeSystem = LS1;
            // A null LS1 passes a null manufacturer instead of failing.
            KoppelingController.Manufacturer = LS1 != null ? LS1.Manufacturer : null;
            
            Parts = KoppelingController.GetParts();
        }

		/// <summary>
		/// The filters share this selector. Each one sets a new Specification and Parts before
		/// RemoveUnselected, and GetCouplings then reads Parts.Count.
		/// </summary>
		DecisionModel.Selectie.PartSelector PartSelector = new DecisionModel.Selectie.PartSelector();

        void FilterMaterial()
        {
            Material material = GetFittingMaterial();
            // When the pipe system yields no material, this filter is skipped and every part
            // stays.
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
            FittingMaterialController.Dimension = RESCONN.Dimension;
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
            DruktrapFilter.DTSYS = DT1;
            DruktrapFilter.DTAPP = PART1 != null ? PART1.PressureIncrement : null;
            DruktrapFilter.AANSL = RESCONN != null ? RESCONN.ConnectionMethod : null;
            // Null RESCONN values are replaced by null or ShapeDimension.Null rather than
            // dereferenced.
            DruktrapFilter.DIA = RESCONN != null ? RESCONN.Dimension : ShapeDimension.Null;
            DruktrapFilter.Parts = Parts;
            DruktrapFilter.FilterPressureIncrement();
        }

		void FilterDimensions()
		{
			// The same dimension is given once for each end of the pair.
			PartSelector.Specification = new DecisionModel.Selectie.DimensionPairSpecification(
                RESCONN.Dimension,
                RESCONN.Dimension);
			PartSelector.Parts = Parts;
			PartSelector.RemoveUnselected();
		}

		void FilterConnectionMethods()
		{
            PartSelector.Specification = new DecisionModel.Selectie.ConnectionMethodPairSpecification(
                DFLTAANSL1,
                DFLTAANSL1);
			PartSelector.Parts = Parts;
			PartSelector.RemoveUnselected();
		}

		#endregion

		#region PutCoupling

          Part KOPDEF;
          int NRKOP1;
          int NRKOP2;

        bool PutCoupling()
        {
            // The first remaining part is taken without any further ranking.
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
            // RESCONN is moved to the open end of the appended coupling, so a following step
            // continues from there.
            RESCONN = RESLIST.EndConnector;

            return true;
        }

        /// <summary>
        /// Takes the port of the first connector in enumeration order. A result of 0 means the part
        /// has no connectors.
        /// </summary>
        int FindNRKOP1()
        {
            foreach (Obsatia.Technics.Catalog.Connector connector in KOPDEF.Connectors)
            {
                return connector.Port;
            }
            return 0;
        }

        /// <summary>
        /// Takes the first connector on another port. For example, ports 1 and 2 give NRKOP1 = 1
        /// and NRKOP2 = 2. A part whose connectors all share one port gives 0, and nothing is
        /// appended.
        /// </summary>
        int FindNRKOP2()
        {
            foreach (Obsatia.Technics.Catalog.Connector connector in KOPDEF.Connectors)
            {
                if (connector.Port != NRKOP1)
                    return connector.Port;
            }
            return 0;
        }

		#endregion
	}
				
}
