/*
 * An installer, marked RunInstaller(true), that registers the event source and log through an
 * EventLogInstaller. Its static properties also hold the source name, log name and version that
 * the exception classes read.
 */
using System;
using System.Configuration.Install;
using System.ComponentModel;
using System.Diagnostics;

namespace Obsatia.Technics.Exceptions
{
    [RunInstaller(true)]
    public class TechnicsEventLogInstaller : Installer
    {

        #region Variables

        /// <summary>
        /// Changing Source affects only installers and exceptions created afterwards, because both
        /// copy it when they are constructed.
        /// </summary>
        private static string s_source = "Techline";
        private static string s_logName = "Galritra Group";
        EventLogInstaller m_installer;
        /// <summary>
        /// While this stays empty, TechnicsException reports the executing assembly's version
        /// instead.
        /// </summary>
        private static string s_version = "";
        #endregion

        #region Properties

        public static string Source
        {
            get
            {
                return s_source;
            }
            set
            {
                s_source = value;
            }
        }

        public static string LogName
        {
            get
            {
                return s_logName;
            }
        }

        public static string Version
        {
            get
            {
                return s_version;
            }
            set
            {
                s_version = value;
            }
        }
        #endregion

        public TechnicsEventLogInstaller()
        {
            // The event source and log are taken from the statics at construction time and added
            // to Installers, so the install run registers them.
            m_installer = new EventLogInstaller();
            m_installer.Source = s_source;
            m_installer.Log = s_logName;
            this.Installers.Add(m_installer);
        }

        public static void Main()
        {
        }

    }
}
