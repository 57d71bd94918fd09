/*
 * Covers the logging set-up and the registry helpers against real temp files and real registry
 * keys. The logging test initialises one app name from an XML settings string, writes through two
 * entry points and then reads the log file back. The registry test writes into a fresh per-run
 * section and reads it back through the current and the CS0618-marked class. In both tests a
 * finally block resets or deletes what the test created, even when an assert fails.
 */
using System;
using System.IO;
using Microsoft.Win32;
using RalneFen.Logging;
using RalneFen.WinRegistry;
using Xunit;

namespace RalneFen.Tests
{
    public class LoggingRegistryTests
    {
        [Fact]
        public void LoggingWritesEntriesAtOrAboveTheSettingsLevel()
        {
            var file = Path.Combine(Path.GetTempPath(), "ralnefen_log_" + Guid.NewGuid() + ".log");
            // The settings name the log file and set the threshold to Warning.
            var settings = "<?xml version=\"1.0\" encoding=\"utf-16\"?><LoggerSettingToSave><LoggerFile>" + file +
                "</LoggerFile><LogLevel>Warning</LogLevel></LoggerSettingToSave>";
            try
            {
                Logging.Logging.Initialize("RalneFenTest", settings);
                // Info is below Warning, so this entry, and its detail text "quiet", must not
                // reach the file.
                Logging.Logging.ForApp("RalneFenTest").LogText(LogEntryType.Info, "CLAB started!", "quiet");
                Logging.Logging.ForApp("RalneFenTest").LogText(LogEntryType.Error, "Error getting blobsettings", "Blobsettings is null");
                // Log4NetWrapper with the same app name writes to the same file as Logging.
                Log4NetWrapper.ForApp("RalneFenTest").LogException(new InvalidOperationException("boom"));

                var text = File.ReadAllText(file);
                // An entry is written as "[LEVEL] message - detail".
                Assert.Contains("[ERROR] Error getting blobsettings - Blobsettings is null", text);
                Assert.Contains("System.InvalidOperationException: boom", text);
                Assert.DoesNotContain("quiet", text);
            }
            finally
            {
                // Resets the app with null settings before the file is deleted.
                Logging.Logging.Initialize("RalneFenTest", null);
                File.Delete(file);
            }
        }

        [Fact]
        public void RegistryValuesAreWrittenAndReadUnderTheSection()
        {
            // A new Guid per run keeps the section empty at the start.
            var section = @"Tests\Defs" + Guid.NewGuid().ToString("N");
            try
            {
                // A value that is not yet there returns the default passed in.
                Assert.Equal("dflt", DalrivikRegistry.GetRegValue(section, "AutoSearch", "dflt"));
                DalrivikRegistry.SetRegValue(section, "AutoSearch", "false");
#pragma warning disable CS0618
                // The class is marked obsolete, hence the suppressed warning. The int 25 is read
                // back as the string "25".
                dalrivikRegistry.SetRegValue(section, "PageSize", 25);
#pragma warning restore CS0618
                Assert.Equal("false", dalrivikRegistry.GetRegValue(section, "AutoSearch", "true"));
                Assert.Equal("25", DalrivikRegistry.GetRegValue(section, "PageSize", "10"));
                // The LM read does not see the value just written and returns its default.
                Assert.Equal("lm", DalrivikRegistry.GetLMRegValue(section, "AutoSearch", "lm"));
                Assert.Equal(Environment.GetEnvironmentVariable("HOME") + "/tmp", DalrivikRegistry.GetExpandedPath("%HOME%/tmp"));
            }
            finally
            {
                // The written values live under BaseKey in HKEY_CURRENT_USER. Passing false means
                // no exception if the key is missing.
                Registry.CurrentUser.DeleteSubKeyTree(DalrivikRegistry.BaseKey + "\\" + section, false);
            }
        }
    }
}
