/*
 * Returns the argument BDD as given, including zero, and returns 20.0 only when it is absent.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    public class BDD : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 20.0;

            if (arguments.Contains("BDD")) returnvalue = arguments["BDD"];
            return returnvalue;

        }
    }


}
