namespace RalneFen.General
{
    public enum IdlingAction
    {
        Create,
        Remove,
        Prompt
    }

    /// <summary>
    /// Work queued in Global.IdlingActions for the next Revit idling event: an action and the
    /// element id it concerns (-1 when it concerns none).
    /// </summary>
    public class ElementIdlingAction
    {
        public ElementIdlingAction(IdlingAction action, int elementId = -1)
        {
            Action = action;
            ElementId = elementId;
        }

        public IdlingAction Action { get; private set; }
        public int ElementId { get; private set; }
    }
}
