namespace RalneFen.General.Resources
{
    public static class RalneFenResourceManager
    {
        private static readonly System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// The manager is built once per AppDomain and shared by every lookup;
        /// typeof(RalneFenResources) fixes which resource set it reads.
        /// </summary>
        static RalneFenResourceManager()
        {
            resourceManager = new SingleAssemblyComponentResourceManager(typeof(RalneFenResources));
        }

        /// <summary>
        /// Retrieves the value of the string resource localized for the specified language.
        /// </summary>
        /// <param name="key">The key to from which to retrieve the value.</param>
        /// <param name="language">The language CultureInfo</param>
        /// <returns>The value of the localized string resource.</returns>
        public static string GetResourceString(string key, string language)
        {
            // The language must be a valid culture name, or the CultureInfo constructor throws
            // before any lookup.
            var returnValue = resourceManager.GetString(key, new System.Globalization.CultureInfo(language));
            // A missing key gives an empty string rather than null, so callers can use the result
            // directly.
            if (returnValue == null)
            {
                return string.Empty;
            }
            return returnValue;
        }
        /// <summary>
        /// Retrieves the value of the string resource localized for the specified language.
        /// </summary>
        /// <param name="key">The key to from which to retrieve the value.</param>
        /// <returns>The value of the localized string resource.</returns>
        public static string GetResourceString(string key)
        {
            // Uses Global.Language, not the thread's UI culture.
            return GetResourceString(key, Global.Language);
        }

        #region LargeIconPath etc
        public static object GetObject(string key)
        {
            // Unlike GetResourceString, this passes no culture and may return null for an unknown
            // key.
            return resourceManager.GetObject(key);
        }
        #endregion
    }
}
