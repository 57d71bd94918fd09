/*
 * Runs an interactive slope change on a set of connected MEP parts. The user picks a turning
 * connector, then a moving connector, and then chooses in a dialog either a new level for the
 * moving end or a new slope. The result is handed to listeners through SlopeHelperEvent.
 * ChangeSlope drives the sequence; the base class supplies the pick set, the turning pick and the
 * starting slope. A cancelled pick, or one that cannot be mapped to a node and a nonzero port,
 * ends the run without raising the event.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using RalneFen.Drawing.Parts;
using RalneFen.RevitLayer;
using RalneFen.General.Resources;
using RalneFen.Revit20xx;
using RalneFen.SolutionBuilder.Definitions.Solution;
using RalneFen.UI;
using RalneFen.Util;

namespace RalneFen.Drawing.Sloping
{
    public class SlopeHelper : SlopeHelperBase
    {
        private UIApplication m_uiApplication;
        /// <summary>
        /// Option chosen in the level dialog. Level, Higher and Lower move the moving end to a new
        /// level; the three slope options replace the slope instead.
        /// </summary>
        private enum SelectedAction
        {
            Level = 0,
            Higher = 1,
            Lower = 2,
            PositiveSlope = 3,
            NegativeSlope = 4,
            NoSlope = 5
        }
        /// <summary>
        /// Set by SetAction from the dialog choice and read right after by SetSlopeChange.
        /// </summary>
        private SelectedAction m_selectedAction;

        public void ChangeSlope(UIApplication uiapp, NodeObjectCollection nodeMap)
        {
            SetApplication(uiapp);
            // The caller's node map replaces the base default and is what GetRotationSet turns
            // into the pickable set.
            m_nodeMap = nodeMap;
            // A new SlopeChange per run keeps node ids, ports and levels from a previous run out
            // of this one.
            m_slopeChange = new SlopeChange();

            this.GetRotationSet();

            // The starting slope comes from the first MEP curve in the set whose slope is of
            // usable size. Its result is not checked, so a set without one continues with slope 0.
            this.SetSlope();

            // An empty node map ends the run before any pick is requested.
            if (0 == m_rotationSet.Count)
            {
                return;
            }
            // The turning pick must come first: it sets BeginLevel, which SetSlopeSign and the
            // dialog caption read later.
            if (!this.SelectTurningConnector())
            {
                return;
            }

            if (!this.SelectMovePoint())
            {
                return;
            }

            // Must follow both picks, because it compares the begin and end levels they set.
            SetSlopeSign();
            AskEndLevel();
        }
       
        private void SetApplication(UIApplication uiapp)
        {
            m_uiApplication = uiapp;
            // The UI document drives the picks; the application itself is kept only to pass on in
            // the event.
            m_uiDocument = uiapp.ActiveUIDocument;
        }

        /// <summary>
        /// Picks the moving connector the same way the base class picks the turning connector. It
        /// fills the end node, end port and end level of the slope change, then the top and bottom
        /// levels.
        /// </summary>
        private bool SelectMovePoint()
        {
            string movingConnector = RalneFenResourceManager.GetResourceString("SelectMovingConnector");

            try
            {
                // The rotation set is passed as the pick filter, and membership is checked again
                // below before indexing it.
                Reference reference = m_uiDocument.Selection.PickObject(
                    ObjectType.Element,
                    m_rotationSet,
                    movingConnector);
                if (null == reference)
                {
                    return false;
                }
                XYZ mousePosition = reference.GlobalPoint;
                if (!m_rotationSet.Contains(reference.ElementId))
                {
                    return false;
                }
                // The connector nearest the clicked point on the picked element becomes the moving
                // end.
                Connector rvtConnector = GetNearestConnector(m_rotationSet[reference.ElementId], mousePosition);
                if (null == rvtConnector)
                {
                    return false;
                }
                // find corresponding RalneFen element
                ElementNode elementNode = m_nodeMap.FindElementNode(reference.ElementId);
                if (null == elementNode)
                {
                    return false;
                }
                // fill slopeChange
                m_slopeChange.EndNodeId = elementNode.NodeId;
                // A port of 0 means the connector could not be resolved on the node, and the pick
                // fails.
                int port = ConnectorTranslater.GetElementConnectorPort(rvtConnector, elementNode);
                if (0 == port)
                {
                    return false;
                }
                m_slopeChange.EndPort = port;
                m_slopeChange.EndLevel = Util.Util.F2m(rvtConnector.Origin.Z);
                // Top and bottom are the end level plus and minus the vertical half extent from
                // GetOffset. For example, end level 3.0 with offset 0.05 gives bottom 2.95 and top
                // 3.05.
                SetTopBottomLevel(rvtConnector);

                return true;

            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // cancelled with esc
                return false;
            }
        }

        private void SetTopBottomLevel(Connector rvtConnector)
        {
            double rvtOffset = GetOffset(rvtConnector);
            m_bottomLevel = m_slopeChange.EndLevel - rvtOffset;
            m_topLevel = m_slopeChange.EndLevel + rvtOffset;
        }

        private void SetSlopeSign()
        {
            if (m_slopeChange.EndLevel < m_slopeChange.BeginLevel)
            {
                // Example: slope 0.01, begin level 3.2 and end level 3.0 gives -0.01. Equal levels
                // keep the sign.
                m_slopeChange.Slope = - m_slopeChange.Slope;
            }
        }

        /// <summary>
        /// Shows the level dialog and, on OK, applies the chosen option and value to the slope
        /// change and raises the event.
        /// </summary>
        private void AskEndLevel()
        {
            // define selection
            Dictionary<string, string> options = new Dictionary<string, string>();
            // These keys, including the spelling Heigher, must match the cases in SetAction, or
            // the choice falls back to Level.
            options.Add("Level", RalneFenResourceManager.GetResourceString("LevelMovePoint"));
            options.Add("Heigher", RalneFenResourceManager.GetResourceString("IncreaseLevelWith"));
            options.Add("Lower", RalneFenResourceManager.GetResourceString("DecreaseLevelWith"));
            options.Add("NegativeSlope", RalneFenResourceManager.GetResourceString("NegativeSlopeInMMPerMFromRotationPoint"));
            options.Add("PositiveSlope", RalneFenResourceManager.GetResourceString("PositiveSlopeInMMPerMFromRotationPoint"));
            options.Add("NoSlope", RalneFenResourceManager.GetResourceString("NoSlopeFromRotationPoint"));

            // define default values
            Dictionary<string, double> values = new Dictionary<string, double>();
            // Level starts at the current end level, while Higher and Lower start at a change of
            // 0.
            values.Add("Level", m_slopeChange.EndLevel);
            values.Add("Heigher", 0);
            values.Add("Lower", 0);
            // The dialog shows slope times 1000 rounded to one decimal. For example, 0.0125
            // becomes 12.5 for PositiveSlope and -12.5 for NegativeSlope.
            double slope = Math.Round(1000 * m_slopeChange.Slope, 1);
            values.Add("NegativeSlope", - slope);
            values.Add("PositiveSlope", slope);

            // ask amount of vertical movement
            using (ValueAsker asker = new ValueAsker())
            {
                // The caption shows the turning point level with no decimals.
                string levelText = RalneFenResourceManager.GetResourceString("LevelRotationPoint") +
                                   " " + m_slopeChange.BeginLevel.ToString("F0");
                asker.Caption = levelText;

                asker.OptionListName = "GiveLevelEnd";
                asker.SelectionOptions = options;
                asker.SelectionValues = values;
                // The initially selected value is the end level rounded to a whole number.
                asker.SelectedValue = Math.Round(m_slopeChange.EndLevel);

                // Only an OK result applies the choice and raises the event; any other result
                // leaves the slope change unused.
                if (asker.ShowDialog(RevitLayer.baseLess.GetMainWindow(RevitLayerGlobal.RevObj.UIApplication)) == System.Windows.Forms.DialogResult.OK)
                {
                    // SetAction must run first, because SetSlopeChange switches on the action it
                    // stores.
                    this.SetAction(asker.SelectedOption);
                    this.SetSlopeChange(asker.SelectedValue);
                    RaiseEvent(m_uiApplication);
                }
            }
        }

        private void SetAction(string selectedOption)
        {
            switch (selectedOption)
            {
                case "Level":
                    m_selectedAction = SelectedAction.Level;
                    break;
                case "Heigher":
                    m_selectedAction = SelectedAction.Higher;
                    break;
                case "Lower":
                    m_selectedAction = SelectedAction.Lower;
                    break;
                case "NegativeSlope":
                    m_selectedAction = SelectedAction.NegativeSlope;
                    break;
                case "PositiveSlope":
                    m_selectedAction = SelectedAction.PositiveSlope;
                    break;
                case "NoSlope":
                    m_selectedAction = SelectedAction.NoSlope;
                    break;
                // An unrecognised option key is treated as Level.
                default:
                    m_selectedAction = SelectedAction.Level;
                    break;
            }
        }
        
        /// <summary>
        /// Level options change only EndLevel and clear ChangeSlope, with Level absolute and Higher
        /// or Lower relative to the current end level. Slope options change only Slope and set
        /// ChangeSlope. Examples: Lower with 0.2 from end level 3.0 gives 2.8; PositiveSlope with 5
        /// gives 0.005; NegativeSlope with 5 gives -0.005.
        /// </summary>
        private void SetSlopeChange(double selectedValue)
        {
            switch (m_selectedAction)
            {
                case SelectedAction.Level:
                    m_slopeChange.EndLevel = selectedValue;
                    m_slopeChange.ChangeSlope = false;
                    break;
                case SelectedAction.Higher:
                    m_slopeChange.EndLevel = m_slopeChange.EndLevel + selectedValue;
                    m_slopeChange.ChangeSlope = false;
                    break;
                case SelectedAction.Lower:
                    m_slopeChange.EndLevel = m_slopeChange.EndLevel - selectedValue;
                    m_slopeChange.ChangeSlope = false;
                    break;
                case SelectedAction.NegativeSlope:
                    m_slopeChange.Slope = - selectedValue / 1000; // mm
                    m_slopeChange.ChangeSlope = true;
                    break;
                case SelectedAction.PositiveSlope:
                    m_slopeChange.Slope = selectedValue / 1000; // mm
                    m_slopeChange.ChangeSlope = true;
                    break;
                case SelectedAction.NoSlope:
                    m_slopeChange.Slope = 0;
                    m_slopeChange.ChangeSlope = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Raised once per confirmed dialog with the application and the filled slope change.
        /// </summary>
        public event SlopeHelperEventHandler SlopeHelperEvent;
        public void RaiseEvent(UIApplication uiapp)
        {
            // Nothing is raised when no handler is attached.
            if(SlopeHelperEvent != null)
            {
                SlopeHelperEventArgs e = new SlopeHelperEventArgs();
                e.uiapp = uiapp;
                e.SlopeChange = m_slopeChange;
                SlopeHelperEvent(this, e);
            }
        }
    }
}
