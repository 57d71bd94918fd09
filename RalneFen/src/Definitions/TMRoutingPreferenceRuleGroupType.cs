namespace RalneFen.Definitions
{
    /// <summary>
    /// Group of a routing rule. The numbers are those of Revit's RoutingPreferenceRuleGroupType
    /// for the groups it has; the singular and plural names are the same group. The cable-tray
    /// groups are not routing-preference groups in Revit but type parameters.
    /// </summary>
    public enum TMRoutingPreferenceRuleGroupType
    {
        Undefined = -1,
        Segment = 0,
        Segments = 0,
        Elbow = 1,
        Elbows = 1,
        Junction = 2,
        Tees = 2,
        Cross = 3,
        Transition = 4,
        Transitions = 4,
        Union = 5,
        Unions = 5,
        MultiShapeTransition = 7,
        Reducer = 100,
        CableTrayHorizontalElbow = 101,
        CableTrayVerticalElbow = 102,
        CableTrayVerticalTransition = 103
    }
}
