using System;

namespace RalneFen.Definitions
{
    public enum SheetItemStatus
    {
        /// <summary>
        /// Invalid is -1, so a default-initialised field reads as New, not Invalid.
        /// </summary>
        Invalid = -1,
        New = 0,            // The sheet item is new and has no revisions yet
        ToRevise = 1,       // The sheet item is new for its revision. As soon as a new revision is made, this state is overwritten for the sheet item.
        Deleted = 2,        // The sheet item is not yet deleted, but no longer part of the most recent sheet item revision set
        Unchanged = 3,      // The sheet item has no changes compared to its previous revision
        ExistingLegend = 4, // The sheet item is an existing legend in a project
        Overwrite = 5,      // The sheet item is an archive sheet that will overwrite a sheet in the Revit project after saving it to the server
        Updated = 6,        // The sheet item has been updated to a new revision of the sheet
        /// <summary>
        /// Values 7 and 8 are unused; Obsolete keeps 9, so stored numbers stay stable.
        /// </summary>
        Obsolete = 9,       // The sheet item is obsolete
        // States of the view repository's (Galritra.Revit) update detection.
        CreatedNew = 10,
        AlreadyExists,
        Revised,
        UpToDate,
        UpToDateElsewhere,
        ToBeDeleted,
        NewDocument,
        DocumentHasUpdated,
    }
}
