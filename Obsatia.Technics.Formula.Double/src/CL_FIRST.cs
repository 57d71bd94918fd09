/*
 * Scans indexes 1 to 3 for the first CX argument present and returns the planar length of that
 * CX/CY pair, or its CZ value when both are zero; 0.0 when none of CX1 to CX3 exists.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    class CL_FIRST : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double result = 0.0;

            for (int i = 1; i < 4; i++ )
            {
                if (arguments.Contains(string.Format("CX{0}", i)))
                {
                    double cx = (double)arguments[string.Format("CX{0}", i)];
                    // CY and, in the zero case, CZ for the same index are read without a Contains
                    // check.
                    double cy = (double)arguments[string.Format("CY{0}", i)];

                    if (cx.Equals(0.0) && cy.Equals(0.0))
                    {
                        result = (double)arguments[string.Format("CZ{0}", i)];
                    }
                    else
                    {
                        // Example: CX = 3, CY = 4 gives sqrt(9 + 16) = 5.
                        result = System.Math.Sqrt(System.Math.Pow(cx, 2) + System.Math.Pow(cy, 2));
                    }
                    // Stops at the first index found, so later pairs are ignored.
                    break;
                }
            }

            return result;
        }
    }
}
