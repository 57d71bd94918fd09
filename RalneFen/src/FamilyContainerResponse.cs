/*
 * Two response envelopes that pair a status string and an error message with a payload: a
 * FamilyContainer object in one, raw JSON text in the other. Nothing here sets or checks the
 * status.
 */
namespace RalneFen
{
    namespace Definitions
    {
        /// <summary>
        /// FamilyContainerResponse
        /// </summary>
        public class FamilyContainerResponse
        {
            //Member Declarations
            public string Status { get; set; }
            public FamilyContainer FamilyContainer { get; set; }
            public string ErrorMessage { get; set; }
        }

        /// <summary>
        /// JSONResponse
        /// </summary>
        public class JSONResponse
        {
            //Member Declarations
            public string Status { get; set; }
            public string ResponseJSON { get; set; }
            public string ErrorMessage { get; set; }
        }
    }
}
