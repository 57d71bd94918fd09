/*
 * Picks the best part of Parts by a pairwise PartComparison; RemoveUnpreferred reduces Parts to
 * that one part.
 */
using System;

using Obsatia.Technics.Catalog;

namespace DecisionModel.Vergelijking
{
    public class PartComparer
    {
        #region Fields...

        public PartComparison Comparison;
        public PartCollection Parts;

        #endregion

        #region Methods...

        /// <summary>
        /// Starts from Parts[0] and replaces the current pick only when a later part is strictly
        /// preferred, so ties keep the earlier part; empty input gives null.
        /// </summary>
        public Part GetPreferred()
        {
            if (Parts.Count == 0)
                return null;

            Part part = Parts[0];

            if (Parts.Count < 2)
                return part;

            for (int nr1 = 0; nr1 < Parts.Count; nr1++)
            {
                for (int nr2 = nr1 + 1; nr2 < Parts.Count; nr2++)
                {
                    if (Comparison.PartIsPreferredToOther(Parts[nr2], part))
                        part = Parts[nr2];
                }
            }

            return part;
        }

        public void RemoveUnpreferred()
        {
            // A collection with fewer than two parts is left as it is.
            if (Parts.Count < 2)
                return;

            Part bestPart = GetPreferred();
            Parts.Clear();
            Parts.Add(bestPart);
        }

        #endregion
    }
}
