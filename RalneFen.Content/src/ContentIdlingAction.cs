/*
 * Holds one queued unit of idle-time work: the kind of action, the object it works on and the
 * brand passed on to the method that carries it out.
 */
using Autodesk.Revit.DB;
namespace RalneFen.Content
{
    internal class ContentIdlingAction
    {
        internal ContentIdlingActionType ContentIdlingActionType { get; set; }
        /// <summary>
        /// ContentIdlingHandler casts this with "as", to a FamilyContainer or an
        /// IList&lt;FamilyContainer&gt; depending on the action kind, so an object of the wrong
        /// type arrives there as null.
        /// </summary>
        internal object ActionObject { get; set; }
        internal string Brand { get; set; }
        /// <summary>
        /// Initializes a new instance of the ContentIdlingAction class.
        /// </summary>
        internal ContentIdlingAction(ContentIdlingActionType idlingActionType, object actionObject, string brand)
        {
            ContentIdlingActionType = idlingActionType;
            ActionObject = actionObject;
            Brand = brand;
        }
    }
}
