using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Edits the tap and elbow settings of MEPCurveType objects, through routing preferences when a
    /// manager exists and through the direct properties otherwise.
    /// </summary>
    public class PipeSettingsController
    {
        /// <summary>
        /// Used only to resolve routing rule part ids into elements.
        /// </summary>
        private Document m_workingDocument = null;
        public PipeSettingsController(Document document)
        {
            m_workingDocument = document;
        }
        /// <summary>
        /// Checks to see if familySymbol exists as a Tap Rule in the MEPCurveType's Rounting preferences,
        /// and returns True if a new Tap Rule is added, otherwise returns False.
        /// </summary>
        public bool SetMepCurveTypeTapSymbol(MEPCurveType mepCurveType, FamilySymbol familySymbol)
        {
            Boolean hasSet = false;
            if (mepCurveType == null)
                return hasSet;
            if (mepCurveType == null || familySymbol == null)
                return hasSet;

            // Note! As of Revit 2024, the property 'MEPCurveType.Tap' (from Revit 2025) has been removed in favor of 'Routing Preferences'. 
            // Here, we check the inner workings of MEPCurveType to see if Routing Preferences are activated,
            // and if so, we set a new FamilySymbol as a tap rule. If Routing Preferences are not activated in a model,
            // then we assume that the model is of Revit version 2025 or earlier.
            RoutingPreferenceManager routingPreferenceManager = mepCurveType.RoutingPreferenceManager;

            //  If 'MEPCurveType.Tap' is supported:
            if (routingPreferenceManager == null)
            {
                // In this branch the property is assigned, yet false is returned. True only
                // reports a newly added routing rule.
                mepCurveType.Tap = familySymbol;
                return hasSet;
            }

            //  If 'MEPCurveType.Tap' is NOT supported:
            RoutingPreferenceRuleGroupType groupType = RoutingPreferenceRuleGroupType.Junctions;
            // The count is read once before the loop. The loop never changes the rule list, so it
            // stays valid.
            int numberOfRules = routingPreferenceManager.GetNumberOfRules(groupType);
            for (int iRule = 0; (iRule < numberOfRules); iRule++)
            {
                // If the symbol is already a junction rule, no duplicate is added and the method
                // returns false.
                if (routingPreferenceManager.GetRule(groupType, iRule).MEPPartId.Equals(familySymbol.Id))
                {
                    return hasSet;  //  Meaning that no change was actually done
                }
            }
            // The string is only the rule's description. The All() criterion makes the rule apply
            // to every primary size.
            RoutingPreferenceRule rule = new RoutingPreferenceRule(familySymbol.Id, "Tap");
            rule.AddCriterion(PrimarySizeCriterion.All());
            // Index 0 puts the new rule ahead of every existing junction rule, so it is listed
            // first in the group.
            routingPreferenceManager.AddRule(groupType, rule, 0);

            hasSet = true;
            return hasSet;
        }
        /// <summary>
        /// Removes an element as a Tap rule if it exists in the MepCurveTypes routing preference manager rule
        /// </summary>
        public void RemoveMepCurveTypeTapSymbol(MEPCurveType mepCurveType, FamilySymbol familySymbol)
        {
            if (mepCurveType == null)
                return;
            RoutingPreferenceManager routingPreferenceManager = mepCurveType.RoutingPreferenceManager;
            if (routingPreferenceManager == null)
            {
                // In this branch the Tap property is cleared whatever familySymbol is passed.
                mepCurveType.Tap = null;
                return;
            }

            RoutingPreferenceRuleGroupType groupType = RoutingPreferenceRuleGroupType.Junctions;
            int numberOfRules = routingPreferenceManager.GetNumberOfRules(groupType);
            for (int iRule = 0; iRule < numberOfRules; iRule++)
            {
                if (routingPreferenceManager.GetRule(groupType, iRule).MEPPartId.Equals(familySymbol.Id))
                {
                    // Only the first matching rule is removed. Breaking here matters because
                    // removal shifts the later indices and makes numberOfRules stale.
                    routingPreferenceManager.RemoveRule(groupType, iRule);
                    break;
                }
            }
        }
        /// <summary>
        /// Gets the elbow type in the Rounting preferences Elbow rules for MepCurveType, or null if there is no Elbow
        /// rule available. Make sure to call this method in a transaction. 
        /// </summary>
        public FamilySymbol GetDefaultElbowSymbol(MEPCurveType mepCurveType)
        {
            FamilySymbol elbowFamilySymbol = null;
            if (mepCurveType == null)
                return elbowFamilySymbol;
            
            // Note! As of Revit 2024, the property 'MEPCurveType.Elbow' (from Revit 2025) has been removed in favor of 'Routing Preferences'. 
            // Here, we check the inner workings of MEPCurveType to see if Routing Preferences are activated,
            // and if so, we get the FamilySymbol of the first elbow rule. If Routing Preferences are not activated in a model,
            // then we assume that the model is of Revit version 2025 or earlier.
            RoutingPreferenceManager routingPreferenceManager = mepCurveType.RoutingPreferenceManager;
            //  If 'MEPCurveType.Elbow' is supported:
            if (routingPreferenceManager == null)
                return mepCurveType.Elbow;

            RoutingPreferenceRuleGroupType groupType = RoutingPreferenceRuleGroupType.Elbows;
            int numberOfRules = routingPreferenceManager.GetNumberOfRules(groupType);
            // If there are no rules in elbows, return null
            if (numberOfRules.Equals(0))
                return elbowFamilySymbol;
            // The first elbow rule is taken as the default, and any later elbow rules are ignored.
            RoutingPreferenceRule routingPreferenceRule = routingPreferenceManager.GetRule(groupType, 0);
            if (routingPreferenceRule == null)
                return elbowFamilySymbol;
            // The as-cast yields null when the rule's part id does not resolve to a FamilySymbol
            // in the working document.
            return m_workingDocument.GetElement(routingPreferenceRule.MEPPartId) as FamilySymbol;
        }
    }
}
