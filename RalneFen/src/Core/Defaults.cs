using System;

namespace RalneFen.Core
{
    /// <summary>
    /// Fixed ids the portal stores for the application scope and the built-in roles (the
    /// web-service stand-in's data uses the same values).
    /// </summary>
    public static class Defaults
    {
        public static class Scope
        {
            /// <summary>Scope of roles granted application-wide instead of for one tenant.</summary>
            public static readonly Guid Application = new Guid("a0000000-0000-0000-0000-000000000001");
        }

        public static class Role
        {
            public static readonly Guid Administrator = new Guid("b0000000-0000-0000-0000-000000000001");
            public static readonly Guid FunctionalAdministrator = new Guid("b0000000-0000-0000-0000-000000000002");
            public static readonly Guid TenantAdministrator = new Guid("b0000000-0000-0000-0000-000000000003");
            public static readonly Guid TenantBimManager = new Guid("b0000000-0000-0000-0000-000000000004");
        }
    }
}
