using System;
using System.Collections.Generic;
using System.Linq;
using RalneFen.Definitions;

namespace RalneFen.General.Security
{
    /// <summary>
    /// What the signed-in user may do, from the user context and the last licence check-out.
    /// </summary>
    public static class Authentication
    {
        /// <summary>
        /// The highest role the user context grants; TrialUser without a context.
        /// </summary>
        public static UserRole GetActiveRole()
        {
            var context = Global.ClientContextViewModel;
            if (context == null)
            {
                return UserRole.TrialUser;
            }
            if (context.IsAdministrator)
            {
                return UserRole.GalritraAdministrator;
            }
            if (context.IsFunctionalAdministrator)
            {
                return UserRole.GalritraFunctionalManager;
            }
            if (context.IsTenantAdministrator)
            {
                return UserRole.Administrator;
            }
            if (context.IsTenantBimManager)
            {
                return UserRole.BIMManager;
            }
            return context.IsTenantUser ? UserRole.User : UserRole.TrialUser;
        }

        /// <summary>
        /// The menu item ids of the features of every product whose main feature is licensed in
        /// Global.LicensingResult.
        /// </summary>
        public static List<string> GetAssignedMenuItems()
        {
            var context = Global.ClientContextViewModel;
            if (context == null || context.Products == null || Global.LicensingResult == null)
            {
                return new List<string>();
            }
            var licensedIds = Global.LicensingResult.Where(item => item.IsLicensed).Select(item => item.ProductCoreId).ToList();
            return context.Products
                .Where(product => licensedIds.Contains(product.MainFeatureId.ToString()) && product.Features != null)
                .SelectMany(product => product.Features)
                .Where(feature => feature.MenuItems != null)
                .SelectMany(feature => feature.MenuItems)
                .Select(id => id.ToString().ToUpperInvariant())
                .Distinct()
                .ToList();
        }
    }
}
