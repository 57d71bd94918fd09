namespace Galritra.Client.Framework.Properties
{
    /// <summary>
    /// User settings of the framework: when the stored token expires.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime TokenExpiresAt
        {
            get
            {
                return ((global::System.DateTime)(this["TokenExpiresAt"]));
            }
            set
            {
                this["TokenExpiresAt"] = value;
            }
        }
    }
}
