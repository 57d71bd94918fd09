namespace RalneFen.Logging
{
    /// <summary>
    /// Entry point of the add-ins' logging: Initialize once at start-up with the logger settings,
    /// then ForApp(name).LogText / LogException anywhere.
    /// </summary>
    public static class Logging
    {
        /// <param name="appName">Name of the log, e.g. "RalneFen".</param>
        /// <param name="loggerSettings">The LoggerSettingToSave XML (LoggerFile, LogLevel); null or
        /// empty uses the defaults.</param>
        public static void Initialize(string appName, string loggerSettings)
        {
            Log4NetWrapper.Initialize(appName, loggerSettings);
        }

        public static Log4NetWrapper ForApp(string appName)
        {
            return Log4NetWrapper.ForApp(appName);
        }
    }
}
