// Stand-in for Microsoft.Web.Infrastructure (not served): registers an IHttpModule type before the
// ASP.NET application starts. Plain: the registered module types are kept in a list the host reads.
using System.Collections.Generic;

namespace Microsoft.Web.Infrastructure.DynamicModuleHelper
{
    public static class DynamicModuleUtility
    {
        private static readonly List<System.Type> _modules = new List<System.Type>();

        public static IList<System.Type> RegisteredModules
        {
            get { return _modules; }
        }

        public static void RegisterModule(System.Type moduleType)
        {
            if (!_modules.Contains(moduleType))
            {
                _modules.Add(moduleType);
            }
        }
    }
}
