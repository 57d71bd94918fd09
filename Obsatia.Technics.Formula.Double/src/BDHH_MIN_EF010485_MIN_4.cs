/*
 * Returns BDHH minus EF010485 minus 4, where each missing argument counts as 0, so both missing
 * give -4. For example, BDHH = 25 and EF010485 = 5 give 16.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class BDHH_MIN_EF010485_MIN_4 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BDHH = 0;
            double EF010485 = 0;

            if (arguments.Contains("BDHH")) BDHH = arguments["BDHH"];
            if (arguments.Contains("EF010485")) EF010485 = arguments["EF010485"];
            return BDHH - EF010485 - 4;
        }

    }

}
