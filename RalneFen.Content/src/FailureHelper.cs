using System;
using Autodesk.Revit.DB;

namespace RalneFen.Content
{
    /// <summary>
    /// The failures the content add-in posts. Revit accepts failure definitions only while add-ins start,
    /// so they are registered on first use in OnStartup; a definition that could not be registered is null.
    /// </summary>
    public static class FailureHelper
    {
        /// <summary>Posted by PipeFittingUpdater when no container definition exists for a fitting's size.</summary>
        public static readonly FailureDefinitionId NoDefinitionFoundForSizeWarningId = new FailureDefinitionId(new Guid("FBFBF6B2-4C06-0002-97C1-D1B4EB593EFF"));

        public static FailureDefinition NoDefinitionFoundForSizeWarning { get; private set; }

        static FailureHelper()
        {
            try
            {
                NoDefinitionFoundForSizeWarning = FailureDefinition.CreateFailureDefinition(NoDefinitionFoundForSizeWarningId, FailureSeverity.Warning,
                    "No definition was found for the size of this fitting; its article parameters were cleared.");
            }
            catch (Exception ex)
            {
                RalneFen.Logging.Logging.ForApp("RalneFen").LogException(ex);
            }
        }
    }
}
