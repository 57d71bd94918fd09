using Galritra.Client.Framework.Managers;
using Galritra.Client.Framework.Models;
using Galritra.Core;
using System;
using System.Collections.Concurrent;
using System.IO;

namespace Galritra.Client.Framework
{
    /// <summary>
    /// Per application: the signed-in user, the portal base URL, the language, the application name
    /// and the host process name. The host add-in sets the URL and language at start-up; the managers
    /// read them here. Also the one place where the internal managers are created.
    /// </summary>
    public static class Globals
    {
        private static readonly ConcurrentDictionary<ClientApplication, UserInfo> _userInfo = new ConcurrentDictionary<ClientApplication, UserInfo>();
        private static readonly ConcurrentDictionary<ClientApplication, string> _baseUrl = new ConcurrentDictionary<ClientApplication, string>();
        private static readonly ConcurrentDictionary<ClientApplication, string> _language = new ConcurrentDictionary<ClientApplication, string>();

        private static ILoggingManager _loggingManager;
        private static IAuthenticationManager _authenticationManager;
        private static IHttpManager _httpManager;

        public static UserInfo GetUserInfo(ClientApplication application)
        {
            UserInfo userInfo;
            return _userInfo.TryGetValue(application, out userInfo) ? userInfo : null;
        }

        public static void SetUserInfo(ClientApplication application, UserInfo userInfo)
        {
            _userInfo[application] = userInfo;
        }

        /// <summary>
        /// The portal base URL, ending with "/".
        /// </summary>
        public static string GetBaseUrl(ClientApplication application)
        {
            string url;
            return _baseUrl.TryGetValue(application, out url) ? url : string.Empty;
        }

        public static void SetBaseUrl(ClientApplication application, string baseUrl)
        {
            _baseUrl[application] = string.IsNullOrEmpty(baseUrl) || baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
        }

        /// <summary>
        /// A culture name, "en" when none is set.
        /// </summary>
        public static string GetLanguage(ClientApplication application)
        {
            string language;
            return _language.TryGetValue(application, out language) && !string.IsNullOrEmpty(language) ? language : "en";
        }

        public static void SetLanguage(ClientApplication application, string language)
        {
            _language[application] = language;
        }

        public static string GetApplicationName(ClientApplication application)
        {
            return application.ToString();
        }

        /// <summary>
        /// The process that hosts the application; all of them run inside Revit.
        /// </summary>
        public static string GetProcessName(ClientApplication application)
        {
            return "Revit";
        }

        #region Managers

        /// <summary>
        /// Where the framework writes its monitored blocks; set before the first manager is asked for.
        /// </summary>
        public static string LogFileName { get; set; } = Path.Combine(Path.GetTempPath(), "Galritra", "Galritra.Client.Framework.log");

        public static ILoggingManager GetLoggingManager()
        {
            if (_loggingManager == null)
            {
                _loggingManager = new LoggingManager(new GalritraExecutionContext(new FileLoggingEndPoint("Galritra.Client.Framework", LogFileName)));
            }
            return _loggingManager;
        }

        public static IAuthenticationManager GetAuthenticationManager()
        {
            if (_authenticationManager == null)
            {
                _authenticationManager = new AuthenticationManager(new CredentialManager(), GetLoggingManager(), GetHttpManager());
            }
            return _authenticationManager;
        }

        public static IHttpManager GetHttpManager()
        {
            if (_httpManager == null)
            {
                _httpManager = new HttpManager(GetLoggingManager());
            }
            return _httpManager;
        }

        public static IUpdateManager GetUpdateManager()
        {
            return new Managers.UpdateManager.UpdateManager(GetAuthenticationManager(), new GalritraManager(GetLoggingManager()), GetHttpManager(), GetLoggingManager());
        }

        public static IFileManager GetFileManager()
        {
            return new FileManager(GetLoggingManager());
        }

        public static IRegistryManager GetRegistryManager()
        {
            return new RegistryManager(GetLoggingManager());
        }

        #endregion
    }
}
