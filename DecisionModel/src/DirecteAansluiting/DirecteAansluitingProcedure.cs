/*
 * Checks whether RESCONN can be joined directly at DIA2. Run sets Done to false on a dimension or
 * connection-method mismatch; otherwise it calls PutGasket and sets Done to true.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

using DecisionModel.Extensions;
using DecisionModel.Resultaat;
using DecisionModel.Classificatie;
using DecisionModel.ErrorEvent;
using DecisionModel.Knoop;
using DecisionModel.Selectie;
using DecisionModel.Common.Query;




namespace DecisionModel.DirecteAansluiting
{
	public class DirecteAansluitingProcedure
	{
		public ResultaatLijst RESLIST;

		public Obsatia.Technics.Catalog.Connector RESCONN;

		public Part PAKDEF;

		public ShapeDimension DIA2;

		public Material MAT2;

		public ConnectionMethod AANSL2;

		public bool Done;

		public void Run()
		{
			if (this.RESCONN.Dimension != this.DIA2)
			{
				this.Done = false;
				return;
			}
			// When AANSL2 is set, the connection method must fit AANSL2. Only when AANSL2 is null
			// is MAT2 checked instead.
			if (this.AANSL2 != null)
			{
				if (!this.RESCONN.ConnectionMethod.Fits(this.AANSL2))
				{
					this.Done = false;
					return;
				}
			}
			else if (!this.RESCONN.ConnectionMethod.FitsOnMaterial(this.MAT2))
			{
				this.Done = false;
				return;
			}
			this.PutGasket();
			this.Done = true;
		}

		private void PutGasket()
		{
			// Returns without any change when PAKDEF is null or RESCONN.Gasket is false, and Run
			// still sets Done to true.
			if (this.PAKDEF == null)
			{
				return;
			}
			if (!this.RESCONN.Gasket)
			{
				return;
			}
			this.RESLIST.Append(1, this.PAKDEF, 2);
			// RESCONN moves to PAKDEF's connector 2 rather than to RESLIST.EndConnector.
			this.RESCONN = this.PAKDEF.GetConnector(2);
		}
	}
}
