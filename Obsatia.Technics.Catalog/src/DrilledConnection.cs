/*
 * Holds how a branch joins a throughgoing pipe or duct, and turns that plus segment sizes into
 * display parameters. The connection method starts as Drill in the constructor. Create replaces it
 * with take-out or with the method on a part's connector. GetDistance measures from the segment
 * centre: half the diameter less the virtual DistanceCorrection for round segments, or half the
 * width otherwise. MilledConnection overrides the correction and the implementation code.
 */
using System;
using Obsatia.Technics.Geometry;

namespace Obsatia.Technics.Catalog
{
	public class DrilledConnection
	{
		/// <summary>
		/// Set by the Set* methods and SetFromConnector; GetImplementationParameter checks it for
		/// null before use.
		/// </summary>
		ConnectionMethod m_connectionMethod;
		public DrilledConnection()
		{
			SetDrill();
		}

		/// <summary>
		/// The base correction is zero, so for a plain drilled connection GetDistance on a round
		/// segment is just its radius.
		/// </summary>
		public virtual double DistanceCorrection(double segmentRadius, double	branchRadius) { return 0; }

		public virtual DisplayParameter GetImplementationParameter()
		{
			DisplayParameter par = new DisplayParameter();
			par.Code = "IMPL";
			par.Description = "Implementation";
			par.Type = ParameterType.Text;
			// A method whose TakenOut flag is set reports the take-out code first. Otherwise a
			// Code equal to Support's reports support. Anything else, null included, reports the
			// drill code.
			if (m_connectionMethod != null)
			{
				if (m_connectionMethod.TakenOut)
				{
					par.StringValue = ConnectionMethod.TakeOut.Code;
					return par;
				}
				else
				{
					if (m_connectionMethod.Code == ConnectionMethod.Support.Code)
					{
						par.StringValue = ConnectionMethod.Support.Code;
						return par;
					}
				}
			}
			par.StringValue = ConnectionMethod.Drill.Code;
			return par;
		}

		/// <summary>
		/// MilledConnection.PipePartFits looks the diameter up by this code, so both sides must use
		/// the same string.
		/// </summary>
		protected string PDCode { get { return "PD"; } }


		public DisplayParameter GetSegmentDiameterParameter(double diameter)
		{
			return new DisplayParameter() {
				Code = PDCode, Description = "Throughgoing pipe diameter", Type = ParameterType.Numerical, DoubleValue = diameter};
		}

		public DisplayParameter GetLengthPipePartParameter(double length)
		{
			return new DisplayParameter() {
				Code = "L", Description = "Total Length PipePart", Type = ParameterType.Numerical, DoubleValue = length};
		}

		public DisplayParameter GetMillingDirectionParameter(double[] direction)
		{
			return new DisplayParameter() {
				Code = "PV", Description = "Relative throughgoing pipe direction", Type = ParameterType.NumericalList, DoubleList = direction};
		}

		public virtual DisplayParameterCollection GetSegmentDimensionParameters(ShapeDimension segmentDimension)
		{
			DisplayParameterCollection collection = new DisplayParameterCollection();
			// A round segment yields only the PD diameter parameter. Every other shape yields DH,
			// DW, DS and DSD.
			if (segmentDimension.ShapeValue == Shape.RoundValue)
			{
				double diameter = segmentDimension.OuterDiameter;
				DisplayParameter parDiameter = GetSegmentDiameterParameter(diameter);
				collection.Add(parDiameter);
			}
			else
			{
				DisplayParameter parameterHeight = new DisplayParameter();
				parameterHeight.Code = "DH";
				parameterHeight.Description = "Throughgoing duct height";
				parameterHeight.Type = ParameterType.Numerical;
				parameterHeight.DoubleValue = segmentDimension.Height;
				collection.Add(parameterHeight);

				DisplayParameter parameterWidth = new DisplayParameter();
				parameterWidth.Code = "DW";
				parameterWidth.Description = "Throughgoing duct width";
				parameterWidth.Type = ParameterType.Numerical;
				parameterWidth.DoubleValue = segmentDimension.Width;
				collection.Add(parameterWidth);
				DisplayParameter parameterShape = new DisplayParameter();
				parameterShape.Code = "DS";
				parameterShape.Description = "Throughgoing duct shape value";
				parameterShape.Type = ParameterType.Numerical;
				parameterShape.DoubleValue = segmentDimension.ShapeValue;
				collection.Add(parameterShape);

				DisplayParameter parameterShapeDescription = new DisplayParameter();
				parameterShapeDescription.Code = "DSD";
				parameterShapeDescription.Description = "Throughgoing duct shape description";
				parameterShapeDescription.Type = ParameterType.Text;
				parameterShapeDescription.StringValue = segmentDimension.GetShape().Description;
				collection.Add(parameterShapeDescription);
			}
			return collection;
		}

		public virtual ConnectionMethod GetConnectionMethod()
		{
			return m_connectionMethod;
		}

		/// <summary>
		/// A missing part or connector returns early and keeps the current method, so a new
		/// instance stays Drill.
		/// </summary>
		public void SetFromConnector(Part virtualPart, int port)
		{
			if (virtualPart == null) return;
			Connector connector = virtualPart.GetConnector(port);
			if (connector == null) return;
			m_connectionMethod = connector.ConnectionMethod;
		}

		public void SetDrill()
		{
			m_connectionMethod = ConnectionMethod.Drill;
		}

		public void SetTakeOut()
		{
			m_connectionMethod = ConnectionMethod.TakeOut;
		}

		public void SetCut()
		{
			m_connectionMethod = ConnectionMethod.Cut;
		}

		public void SetSupport()
		{
			m_connectionMethod = ConnectionMethod.Support;
		}

		/// <summary>
		/// Uses port 1 when no port is given.
		/// </summary>
		public static DrilledConnection Create(bool milled, bool takeOut, Part part)
		{
			return Create(milled, takeOut, part, 1);
		}

		public static DrilledConnection Create(bool milled, bool takeOut, Part part, int port)
		{
			DrilledConnection connection;
			if (milled)
				connection = new MilledConnection();
			else
				connection = new DrilledConnection();
			// The take-out flag wins over whatever the part's connector says; the part is then not
			// consulted at all.
			if (takeOut)
				connection.SetTakeOut();
			else
				connection.SetFromConnector(part, port);
			return connection;
		}

        public double GetDistance(ShapeDimension dimension, ShapeDimension branchDimension)
        {
            double distance = 0;
            // Example with a round segment of diameter 200 and a round branch of diameter 120: the
            // base class gives 100. MilledConnection gives 100 - (100 - sqrt(10000 - 3600)) = 80.
            // A non-round branch passes half its Height as the branch radius.
            if (dimension.IsRound())
            {
                if (branchDimension.IsRound())
                {
                    distance = dimension.OuterDiameter * 0.5 - this.DistanceCorrection(dimension.OuterDiameter * 0.5, branchDimension.OuterDiameter * 0.5);
                }
                else
                {
                    distance = dimension.OuterDiameter * 0.5 - this.DistanceCorrection(dimension.OuterDiameter * 0.5, branchDimension.Height * 0.5);
                }
            }
            else
            {
                // A non-round segment uses half its width with no correction.
                distance = dimension.Width * 0.5;
            }
            return distance;
        }
	}
}
