/*
 * Returns BDLH times 0.6666 minus EF010485, where each missing one counts as 0. For example, BDLH
 * = 300 and EF010485 = 50 give 149.98.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class BDLH_X_066_MIN_EF010485 : IDoubleFormula
    {
        public double Evaluate(ArgumentCollection arguments)
        {
            double BDLH = 0;
            double EF010485 = 0;

            if (arguments.Contains("BDLH")) BDLH = arguments["BDLH"];
            if (arguments.Contains("EF010485")) EF010485 = arguments["EF010485"];
            return BDLH * 0.6666 - EF010485;
        }

    }



}
