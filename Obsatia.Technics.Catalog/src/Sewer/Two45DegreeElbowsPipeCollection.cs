/*
 * Holds two-45°-elbow pipe entries and picks, for a given diameter and node implementation code,
 * the closest-fitting entry whose MaxDiameter is strictly larger than the diameter.
 */
namespace Obsatia.Technics.Catalog.Sewer
{
    public class Two45DegreeElbowsPipeCollection:System.Collections.ObjectModel.Collection<Two45DegreeElbowsPipe>
    {
        public Two45DegreeElbowsPipe Find(double diameter, string nodeImplementationCode)
        {
            // A value of -1 means no match yet. Any real margin is positive, because equal
            // diameters are rejected below.
            double diff = -1;
            // When nothing matches, the caller gets this fresh default entry (MaxDiameter 0,
            // Length 250), never null.
            Two45DegreeElbowsPipe noRetVal = new Two45DegreeElbowsPipe();

            foreach (Two45DegreeElbowsPipe pipe in this)
            {
                if (nodeImplementationCode == pipe.NodeImplementationCode)
                {
                    if (diameter < pipe.MaxDiameter)
                    {
                        // Example: for diameter 110 with entries of 160 and 125, the margin drops
                        // from 50 to 15 and 125 wins. On a tie the earlier entry stays, because
                        // the test is strict.
                        if (diff < 0 || pipe.MaxDiameter - diameter < diff)
                        {
                            diff = pipe.MaxDiameter - diameter;
                            noRetVal = pipe;
                        }
                    }
                }
            }

            return noRetVal;
        }
    }
}
