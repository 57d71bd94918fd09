/*
 * Returns VKAA minus the largest of DU6, DU7 and 0, with each DU counted only when present, then
 * clamped to at least 0. Without VKAA both locals start at 0, so the result is 0.
 */
using System;

namespace Obsatia.Technics.Formula.Double
{
    public class VKA : IDoubleFormula
    {
        #region IDoubleFormula Members

        public double Evaluate(ArgumentCollection arguments)
        {
            double vka = 0;
            double vkaa = 0;
            if (arguments.Contains("VKAA"))
            {
                vkaa = arguments["VKAA"].DoubleItem;
                vka = vkaa;
            }

            if (arguments.Contains("DU6"))
            {
                // VKAA 100, DU6 30 and DU7 50: min(100, 70) is 70, then min(70, 50) gives 50; a
                // negative DU never raises the value.
                vka = Math.Min(vka, vkaa - arguments["DU6"].DoubleItem);
            }
            if (arguments.Contains("DU7"))
            {
                vka = Math.Min(vka, vkaa - arguments["DU7"].DoubleItem);
            }

            if (vka < 0)
            {
                vka = 0;
            }

            return vka;
        }

        #endregion
    }
}
