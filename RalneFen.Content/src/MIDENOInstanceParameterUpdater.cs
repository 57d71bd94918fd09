/*
 * Fills instance parameters on family instances that Revit adds to the document, using data from a
 * shared FamilyContainer. Revit calls Execute with the change data. Each added FamilyInstance is
 * matched in one of two ways: directly by family and type name, or, when it is nested in another
 * family, by one of the container's FamilyConnections whose connector size equals the instance's
 * con_DN diameter or con_WN/con_HN duct width and height. A container must be given through the
 * second constructor or SetfamilyContainer before a change is handled, because with a null
 * container Execute sets nothing.
 */
using Obsatia.Technics.Catalog;
using System;
using RalneFen.Content;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.RevitLayer;
using Autodesk.Revit.DB;

namespace RalneFen.Content
{
    /// <summary>
    /// Implements Revit's IUpdater: GetUpdaterId, GetUpdaterName, GetChangePriority and
    /// GetAdditionalInformation describe it to the UpdaterRegistry, and Execute does the work.
    /// </summary>
    public class MIDENOInstanceParameterUpdater : IUpdater
    {
        /// <summary>
        /// These fields are static, so each constructor call replaces them for every instance of
        /// this updater, not just the new one.
        /// </summary>
        static AddInId m_appId;
        static UpdaterId m_updaterId;
        static FamilyContainer m_familyContainer;

        /// <summary>
        /// Combined with the add-in id, so every instance built with the same AddInId yields the
        /// same UpdaterId, which UpdaterHelper uses to test for an existing registration.
        /// </summary>
        static readonly Guid updaterGUID = new Guid("FBFBF6B2-4C06-0001-97C1-D1B4EB593EFF");

        /// <summary>
        /// Leaves the container null, so Execute changes no element until SetfamilyContainer
        /// supplies one.
        /// </summary>
        public MIDENOInstanceParameterUpdater(AddInId id)
        {
            m_appId = id;
            m_updaterId = new UpdaterId(m_appId, updaterGUID);
            m_familyContainer = null;
        }

        public MIDENOInstanceParameterUpdater(AddInId id, FamilyContainer familyContainer)
        {
            m_appId = id;
            m_updaterId = new UpdaterId(m_appId, updaterGUID);
            m_familyContainer = familyContainer;
        }
        /// <summary>
        /// Replaces the static container that all later Execute calls read.
        /// </summary>
        public void SetfamilyContainer(FamilyContainer familyContainer)
        {
            m_familyContainer = familyContainer;
        }

        public void Execute(UpdaterData data)
        {
            Document doc = data.GetDocument();
            // Records this updater's name in the shared Global state before any element is
            // processed.
            Global.ActiveDMUpdaterName = GetUpdaterName();

            foreach (ElementId addedElemId in data.GetAddedElementIds())
            {
                // An id from the change data may not resolve to an element, so a null result is
                // skipped.
                Autodesk.Revit.DB.Element elem = doc.GetElement(addedElemId);
                if (elem != null)
                {
                    FamilyInstance fi = elem as FamilyInstance;
                    if (fi != null)
                    {
                        FamilyContainer container = m_familyContainer;

                        // break, not continue: when the container is not MIDENO, the whole
                        // added-element loop ends and no later element is processed.
                        if (container != null && !container.IsMIDENO) break;

                        // Without ParameterValues there is nothing to write, so the instance is
                        // left unchanged.
                        if (container != null && container.ParameterValues != null)
                        {
                            String familyName = fi.Symbol.Family.Name;
                            // Direct match: family and type name must equal the container's,
                            // ignoring case, so "Valve" and "VALVE" match.
                            if (string.Equals(container.FamilyName, familyName, StringComparison.OrdinalIgnoreCase) &&
                                string.Equals(container.TypeName, fi.Symbol.Name, StringComparison.OrdinalIgnoreCase))
                            {

                                FamilyContainerHelper.SetParameters(fi, container);
                            }
                            else if (fi.SuperComponent != null)
                            {
                                // Nested instance with a con_DN value is treated as round; that
                                // value is compared with the diameter the container stores for
                                // each matching connection's port.
                                Parameter p = fi.GetParameter("con_DN");
                                if (p != null && p.HasValue)
                                {
                                    double pValue = (double)p.GetParameterValue();
                                    if (container.FamilyConnections != null)
                                    {
                                        foreach (FamilyConnection fc in container.FamilyConnections)
                                        {
                                            if (string.Equals(fc.FamilyName, familyName, StringComparison.OrdinalIgnoreCase) &&
                                                string.Equals(fc.TypeName, fi.Symbol.Name, StringComparison.OrdinalIgnoreCase))
                                            {
                                                double cValue = FamilyContainerHelper.GetConnectorDiameterFromContainer(container, fc.PortNr);
                                                // Compared exactly with no tolerance, so 0.1 and
                                                // 0.1000001 do not match; the first matching
                                                // connection sets the parameters and ends the loop.
                                                if (pValue.Equals(cValue))
                                                {
                                                    FamilyContainerHelper.SetParameters(fi, fc);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without a con_DN value the instance is treated as a
                                    // rectangular duct and matched on width first, then on height.
                                    p = fi.GetParameter("con_WN Duct");
                                    if (p != null && p.HasValue && container.FamilyConnections != null)
                                    {
                                        double pValue = (double)p.GetParameterValue();
                                        // As in the round branch, FamilyConnections is
                                        // checked for null above.
                                        foreach (FamilyConnection fc in container.FamilyConnections)
                                        {
                                            if (string.Equals(fc.FamilyName, familyName, StringComparison.OrdinalIgnoreCase) &&
                                                string.Equals(fc.TypeName, fi.Symbol.Name, StringComparison.OrdinalIgnoreCase))
                                            {
                                                ShapeDimension cValue = FamilyContainerHelper.GetConnectorDimensionFromContainer(container, fc.PortNr);
                                                // Ports with no dimension or a round shape are
                                                // skipped, since only width and height are compared
                                                // here.
                                                if (cValue != ShapeDimension.Null && cValue.ShapeValue != Shape.RoundValue && pValue.Equals(cValue.Width))
                                                {
                                                    Parameter hP = fi.GetParameter("con_HN Duct");
                                                    if (hP != null && hP.HasValue)
                                                    {
                                                        // Height must also match exactly; if it differs, the
                                                        // loop moves on to the next connection.
                                                        if (((double)hP.GetParameterValue()).Equals(cValue.Height))
                                                        {
                                                            FamilyContainerHelper.SetParameters(fi, fc);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            foreach (ElementId modifiedElemId in data.GetModifiedElementIds())
            {
                Autodesk.Revit.DB.Element elem = doc.GetElement(modifiedElemId);
            }
        }

        public string GetAdditionalInformation()
        {
            return "Updates the instance parameters of the MIDENO content";
        }

        /// <summary>
        /// Revit runs updaters grouped by change priority, and this one is placed in the
        /// Annotations group.
        /// </summary>
        public ChangePriority GetChangePriority()
        {
            return ChangePriority.Annotations;
        }

        public UpdaterId GetUpdaterId()
        {
            return m_updaterId;
        }

        public string GetUpdaterName()
        {
            return "MIDENO Instance Parameter updater";
        }
    }
}
