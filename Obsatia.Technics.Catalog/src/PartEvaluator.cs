/*
 * Recomputes a part's formulas in place: a shared FormulaEvaluator is first loaded with the part's
 * display parameter values, each connector's sizes and port parameters, and the part angle. Then
 * every numeric display parameter that has a formula is recomputed, followed by each connector's
 * size, position and direction formulas. Initialise has to run before any formula is evaluated,
 * because the evaluator holds the arguments of exactly one part at a time.
 */
using System;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Works out the formulas of a part: its numeric display parameters that name a formula, and
    /// per connector the diameter, width, height, position and branch direction formulas. The
    /// part's parameters, sizes and angle are the formula arguments.
    /// </summary>
    public class PartEvaluator
    {
        /// <summary>
        /// Reused for every part this instance evaluates; it holds only the arguments of the most
        /// recent part.
        /// </summary>
        protected FormulaEvaluator m_evaluator = new FormulaEvaluator();

        protected void Initialise(Part part)
        {
            // Clears the arguments of the previous part, so codes it had that this part lacks
            // cannot leak into this part's formulas.
            m_evaluator.Reset();
            foreach (DisplayParameter dp in part.GetDisplayParameters())
            {
                m_evaluator.AddParameter(dp.Code, dp.GetValue());
            }
            foreach (Connector connector in part.GetConnectors())
            {
                // Sizes are keyed by connector.Port, so a formula can refer to the size of a
                // particular port; these are the values from before any connector formula runs.
                m_evaluator.AddDiameter(connector.Port, connector.Diameter);
                m_evaluator.AddInnerDiameter(connector.Port, connector.InnerDiameter);
                m_evaluator.AddOuterDiameter(connector.Port, connector.OuterDiameter);
                m_evaluator.AddBreedte(connector.Port, connector.Width);
                m_evaluator.AddHoogte(connector.Port, connector.Height);
                m_evaluator.AddZaagmaat(connector.Port, connector.ZaagMaat);
                foreach (DisplayParameter dp in connector.GetDisplayParameters())
                {
                    m_evaluator.AddPortParameter(connector.Port, dp.Code, dp.GetValue());
                }
            }
            m_evaluator.HulpstukHoek = part.Angle;
        }

        /// <summary>
        /// A null part is ignored. A formula that cannot be worked out keeps the current value.
        /// </summary>
        public void Evaluate(Part part)
        {
            // Initialise runs even when the part has no formulas at all.
            if (part == null) return;
            Initialise(part);

            foreach (DisplayParameter dp in part.GetDisplayParameters())
            {
                // Parameters that are not numeric, and parameters without a formula, keep their
                // value untouched.
                if (string.IsNullOrEmpty(dp.Formula) || dp.Type != ParameterType.Numerical)
                    continue;
                dp.DoubleValue = m_evaluator.EvaluateDouble(dp.Formula, dp.DoubleValue);
                // Set even when the evaluation fails and the old value is kept.
                dp.FromFormula = true;
                // Writes the new value back, so a parameter formula later in the list is evaluated
                // with it and not with the stored value.
                m_evaluator.SetParameter(dp.Code, dp.GetValue());
            }

            // Connector results are not written back to the evaluator, so a later connector's
            // formula still sees the sizes loaded by Initialise.
            foreach (Connector connector in part.GetConnectors())
            {
                if (!string.IsNullOrEmpty(connector.FormulaDiameter))
                    connector.Diameter = m_evaluator.EvaluateDouble(connector.FormulaDiameter, connector.Diameter);
                if (!string.IsNullOrEmpty(connector.FormulaWidth))
                    connector.Width = m_evaluator.EvaluateDouble(connector.FormulaWidth, connector.Width);
                if (!string.IsNullOrEmpty(connector.FormulaHeight))
                    connector.Height = m_evaluator.EvaluateDouble(connector.FormulaHeight, connector.Height);
                if (!string.IsNullOrEmpty(connector.FormulaXYZ))
                    connector.Position = EvaluateVector(connector.FormulaXYZ, connector.Position);
                if (!string.IsNullOrEmpty(connector.FormulaXAftak))
                    connector.Direction = EvaluateVector(connector.FormulaXAftak, connector.Direction);
                if (!string.IsNullOrEmpty(connector.FormulaYAftak))
                    connector.WidthDirection = EvaluateVector(connector.FormulaYAftak, connector.WidthDirection);
            }
        }

        private double[] EvaluateVector(string formula, double[] current)
        {
            try
            {
                double[] values = m_evaluator.EvaluateDoubleArray(formula);
                // Only a result of exactly three values replaces the vector; for example, a result
                // with two values keeps current.
                return values.Length == 3 ? values : current;
            }
            catch (Exception)
            {
                // Any evaluation error also leaves the current vector in place.
                return current;
            }
        }
    }
}
