/*
 * Picks two port numbers on PART. NRAPP is the first connector that matches RESCONN, and NRNOTAPP
 * is the first connector whose port differs from NRAPP. The two variants differ only in the match
 * test: a Fits call, or an equal Dimension. Both clear the ports first and succeed only when both
 * are nonzero, so port 0 counts as not found.
 */
using Geom = Obsatia.Technics.Geometry;

using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;

namespace DecisionModel
{
	internal class AppConnector
	{
		public Connector RESCONN;
		public Part PART;
		public int NRAPP;
		public int NRNOTAPP;
		
		public bool SetFittingNRAPP()
		{
			NRAPP = 0;
			NRNOTAPP = 0;
			if (PART == null)
			{
				return false;
			}
			
			foreach (Connector connector in PART.GetConnectors())
			{
				if (connector.Fits(RESCONN))
				{
					NRAPP = connector.Port;
					break;
				}
			}
			
			// This runs after the first loop so it can skip NRAPP. If nothing matched, NRAPP stays
			// 0, and this loop takes the first connector whose port is not 0.
			foreach (Connector connector in PART.GetConnectors())
			{
				if (connector.Port != NRAPP)
				{
					NRNOTAPP = connector.Port;
					break;
				}
			}
			return NRAPP != 0 && NRNOTAPP != 0;
		}

        public bool SetEqualDimensionNRAPP()
        {
            NRAPP = 0;
            NRNOTAPP = 0;
            if (PART == null)
            {
                return false;
            }

            foreach (Connector connector in PART.GetConnectors())
            {
            	if (connector.Dimension == RESCONN.Dimension)
                {
                    NRAPP = connector.Port;
                    break;
            	}
            }

            foreach (Connector connector in PART.GetConnectors())
            {
                if (connector.Port != NRAPP)
                {
                    NRNOTAPP = connector.Port;
                    break;
                }
            }
            return NRAPP != 0 && NRNOTAPP != 0;
        }
	}
}
