/*
 * Returns the numeric value of the argument named AMTK unchanged, or 0.0 when it is not in the
 * collection.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class AMTK : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double returnvalue = 0.0;
            if (arguments.Contains("AMTK"))
                returnvalue = arguments["AMTK"];


            return returnvalue;
        }

    }


}
