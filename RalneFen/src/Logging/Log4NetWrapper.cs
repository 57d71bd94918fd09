/*
 * Keeps one log4net logger per application name, each writing to its own file. Initialize reads
 * the optional settings XML, works out the file path and threshold, and then, under a lock, builds
 * or resets the named log4net repository and stores a wrapper for it in a shared static map.
 * ForApp returns the stored wrapper and calls Initialize with defaults first if the name is new.
 * The LogText and LogException overloads map LogEntryType to a log4net level through ToLevel and
 * write through that wrapper's logger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;

namespace RalneFen.Logging
{
    /// <summary>
    /// One log per application name, written by log4net to the file named in the logger settings.
    /// A relative file name is placed in %LOCALAPPDATA%\&lt;appName&gt;; without settings the file is
    /// &lt;appName&gt;.log there and everything is logged.
    /// </summary>
    public class Log4NetWrapper
    {
        /// <summary>
        /// OrdinalIgnoreCase makes "RalneFen" and "ralnefen" one entry. Initialize replaces an
        /// entry, while ForApp only adds one when it is missing.
        /// </summary>
        private static readonly Dictionary<string, Log4NetWrapper> s_apps = new Dictionary<string, Log4NetWrapper>(StringComparer.OrdinalIgnoreCase);
        private static readonly object s_lock = new object();

        private readonly ILog m_log;

        public string LogFile { get; private set; }

        private Log4NetWrapper(ILog log, string logFile)
        {
            m_log = log;
            LogFile = logFile;
        }

        public static void Initialize(string appName, string loggerSettings)
        {
            // These defaults (file appName.log, threshold All) stay for any setting that is absent
            // or does not parse. Settings that are not well-formed XML make XDocument.Parse throw
            // before any logger is touched.
            string logFile = appName + ".log";
            Level threshold = Level.All;
            if (!string.IsNullOrEmpty(loggerSettings))
            {
                XElement root = XDocument.Parse(loggerSettings).Root;
                string file = (string)root.Element("LoggerFile");
                if (!string.IsNullOrEmpty(file))
                {
                    logFile = file;
                }
                LogEntryType level;
                // Enum.TryParse ignores case, so "warning" works, and a number string such as "2"
                // parses as well. A missing element casts to null, which fails the parse and keeps
                // All.
                if (Enum.TryParse((string)root.Element("LogLevel"), true, out level))
                {
                    threshold = ToLevel(level);
                }
            }
            // Example: appName "RalneFen" with no settings gives
            // %LOCALAPPDATA%\RalneFen\RalneFen.log. A rooted LoggerFile is used as given.
            if (!Path.IsPathRooted(logFile))
            {
                logFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), appName, logFile);
            }

            lock (s_lock)
            {
                ILoggerRepository repository = LogManager.GetAllRepositories().FirstOrDefault(r => r.Name == appName);
                if (repository == null)
                {
                    repository = LogManager.CreateRepository(appName);
                }
                else
                {
                    // Resetting removes the appender added by an earlier Initialize for this name,
                    // so that each entry is not written twice.
                    repository.ResetConfiguration();
                }

                var layout = new PatternLayout("%date [%level] %message%newline");
                layout.ActivateOptions();
                // MinimalLock opens the file only while a line is written, so other processes can
                // use the same log between entries. AppendToFile keeps the lines of earlier
                // sessions.
                var appender = new FileAppender
                {
                    File = logFile,
                    AppendToFile = true,
                    Layout = layout,
                    LockingModel = new FileAppender.MinimalLock()
                };
                appender.ActivateOptions();
                BasicConfigurator.Configure(repository, appender);
                // Example: LogLevel "Warning" gives Warn, so only Warning and Error entries reach
                // the file.
                repository.Threshold = threshold;

                s_apps[appName] = new Log4NetWrapper(LogManager.GetLogger(appName, appName), logFile);
            }
        }

        public static Log4NetWrapper ForApp(string appName)
        {
            lock (s_lock)
            {
                if (!s_apps.ContainsKey(appName))
                {
                    // Monitor locks are re-entrant, so Initialize can take s_lock again on this
                    // thread without blocking.
                    Initialize(appName, null);
                }
                return s_apps[appName];
            }
        }

        public void LogText(LogEntryType logEntryType, string title, string message)
        {
            // The entry reads "title - message" at the mapped level, and the repository threshold
            // may drop it.
            m_log.Logger.Log(typeof(Log4NetWrapper), ToLevel(logEntryType), string.Format("{0} - {1}", title, message), null);
        }

        public void LogText(string title, string message)
        {
            LogText(LogEntryType.Information, title, message);
        }

        public void LogText(string message)
        {
            m_log.Logger.Log(typeof(Log4NetWrapper), Level.Info, message, null);
        }

        public void LogException(Exception exception)
        {
            // A null exception logs an empty Error line. Otherwise the exception goes to log4net
            // along with its message.
            m_log.Logger.Log(typeof(Log4NetWrapper), Level.Error, exception == null ? "" : exception.Message, exception);
        }

        private static Level ToLevel(LogEntryType logEntryType)
        {
            switch (logEntryType)
            {
                case LogEntryType.Error: return Level.Error;
                case LogEntryType.Warning: return Level.Warn;
                // Notice ranks between Info and Warn in log4net, so an Information threshold still
                // keeps Activity entries.
                case LogEntryType.Activity: return Level.Notice;
                case LogEntryType.Debug: return Level.Debug;
                case LogEntryType.Verbose: return Level.Verbose;
                // Information, and its aliases Info and INFORMATION, map to Info here, as does any
                // value not listed.
                default: return Level.Info;
            }
        }
    }
}
