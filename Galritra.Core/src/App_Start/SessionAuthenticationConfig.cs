/*
 * Registers the session authentication HTTP module with the ASP.NET pipeline through
 * DynamicModuleUtility when PreAppStart runs.
 */
using System.IdentityModel.Services;
using Microsoft.Web.Infrastructure.DynamicModuleHelper;

namespace Galritra.Core.App_Start
{
    public static class SessionAuthenticationConfig
    {
        public static void PreAppStart()
        {
            DynamicModuleUtility.RegisterModule(typeof (SessionAuthenticationModule));
        }
    }
}
