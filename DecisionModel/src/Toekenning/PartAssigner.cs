/*
 * Runs Assignment.AssignTo on each part of Parts in order; both fields must be set before Assign.
 */
using Obsatia.Technics.Catalog;

namespace DecisionModel.Toekenning
{
    public class PartAssigner
    {
        #region Fields...

        public PartAssignment Assignment;
        public PartCollection Parts;

        #endregion

        #region Methods...

        public void Assign()
        {
            foreach (Part part in Parts)
                Assignment.AssignTo(part);
        }

        #endregion
    }
}
