/*
 * Holds one connector of an element node as plain values: a port number, three-element position,
 * direction and width-direction arrays, a shape code and diameter, width and height sizes. It can
 * be built empty or copied from a catalog Connector or LWConnector; the LWConnector path reads
 * shape and sizes from its Dimension.
 */
using Obsatia.Technics.Catalog;

namespace RalneFen.SolutionBuilder.Definitions.Solution
{
	public class ElementConnector
	//Definitions for connector in a element node 
	{
		public int						Port;
        public double[] 				Position = new double[3];
        public double[] 				Direction = new double[3];
        public double[] 				WidthDirection = new double[3];
        public int 						Shape;
        public double 					Diameter = 10d;
        public double 					Width = 10d;
        public double 					Height = 10d;
        
        /// <summary>
        /// Leaves Port and Shape at 0, each vector as three zeros and each size at 10.
        /// </summary>
        public ElementConnector() { }
        
        public ElementConnector(Connector connector)
        {
        	Port = connector.Port;
        	// The arrays are cloned, so changing this connector's vectors later does not change
        	// the source connector, and the reverse.
        	Position = (double[])connector.Position.Clone();
        	Direction = (double[])connector.Direction.Clone();
        	WidthDirection = (double[])connector.WidthDirection.Clone();
        	Shape = connector.Shape.Value;

        	Diameter = connector.Diameter;
        	Width = connector.Width;
        	Height = connector.Height;
        }
        
        public ElementConnector(LWConnector connector)
        {
        	Port  = connector.Port;
        	Position = (double[])connector.Position.Clone();
        	Direction = (double[])connector.Direction.Clone();
        	WidthDirection = (double[])connector.WidthDirection.Clone();
        	Shape = connector.Dimension.GetShape().Value;
        	
        	Diameter = connector.Dimension.Diameter;
        	Width = connector.Dimension.Width;
        	Height = connector.Dimension.Height ;
        }
	}
}
