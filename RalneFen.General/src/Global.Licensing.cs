using System.Collections.Generic;
using RalneFen.Models;
using RalneFen.ViewModels;

namespace RalneFen.General
{
    public static partial class Global
    {
        /// <summary>
        /// The signed-in user's context from the web API; null when nobody is signed in.
        /// </summary>
        public static ClientContextViewModel ClientContextViewModel { get; set; }

        /// <summary>
        /// The answer of the last licence check-out.
        /// </summary>
        public static List<LicensingResult> LicensingResult { get; set; } = new List<LicensingResult>();

        public static string GetUserEmail()
        {
            return ClientContextViewModel != null && ClientContextViewModel.User != null ? ClientContextViewModel.User.Email : string.Empty;
        }
    }
}
