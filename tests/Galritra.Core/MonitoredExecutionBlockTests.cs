/*
 * Checks the exact entries a monitored execution block writes to its logging endpoint.
 * RecordingEndPoint turns each call into a "kind: text" string in call order. Each test asserts
 * the full sequence: enter, the block's own messages, and leave. Every entry carries the context's
 * correlation id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galritra.Core;
using Xunit;

namespace RalneFen.Tests.GalritraCore
{
    public class MonitoredExecutionBlockTests
    {
        /// <summary>
        /// Records what the blocks write, as "kind: text".
        /// </summary>
        private class RecordingEndPoint : ILoggingEndPoint
        {
            /// <summary>
            /// The formatted variants format their text first and then call the plain method, so
            /// both forms give the same entry.
            /// </summary>
            public readonly List<string> Entries = new List<string>();
            public string SessionId { get; set; }
            public string ApplicationName { get; set; }
            public string LogFileName { get; set; }
            public string Connections { get; set; }
            public void EnterMethod(LoggingEndPointLevel level, string name) => Entries.Add("Enter: " + name);
            public void LeaveMethod(LoggingEndPointLevel level, string name) => Entries.Add("Leave: " + name);
            public void LogMessage(LoggingEndPointLevel level, string message) => Entries.Add("Message: " + message);
            public void LogMessageFormatted(LoggingEndPointLevel level, string format, params object[] args) => LogMessage(level, string.Format(format, args));
            public void LogWarning(string message) => Entries.Add("Warning: " + message);
            public void LogWarningFormatted(string format, params object[] args) => LogWarning(string.Format(format, args));
            public void LogError(string message) => Entries.Add("Error: " + message);
            public void LogErrorFormatted(string format, params object[] args) => LogError(string.Format(format, args));
            public void LogException(Exception ex, string title) => Entries.Add("Exception: " + title);
            public void LogExceptionFormatted(Exception ex, string format, params object[] args) => LogException(ex, string.Format(format, args));
            public void ChangeLoggingFileName(string name) => LogFileName = name;
        }

        [Fact]
        public void MonitoredBlockLogsItsStartParametersAndTimedEnd()
        {
            var endPoint = new RecordingEndPoint();
            var context = new GalritraExecutionContext(endPoint);
            // The correlation id is read from the context up front because every expected entry
            // embeds it.
            var id = context.CorrelationId.ToString();

            // WithParameter is given a null value, which the second entry shows written as "null".
            // WithTiming adds the elapsed time to the leave entry written when the using block
            // ends.
            using (var block = context.MonitorMethod<MonitoredExecutionBlockTests>("Run").WithParameter("file", null).WithTiming())
            {
                block.LogError("disk full");
            }

            Assert.Equal($"Enter: MonitoredExecutionBlockTests.Run (Correlation Id = {id})", endPoint.Entries[0]);
            Assert.Equal($"Message: With Parameter file = null (Correlation Id = {id})", endPoint.Entries[1]);
            Assert.Equal($"Error: With error 'disk full' (Correlation Id = {id})", endPoint.Entries[2]);
            // The elapsed time varies between runs, so a regex accepts any whole number of
            // milliseconds, 0 included.
            Assert.Matches($@"^Leave: MonitoredExecutionBlockTests.Run \(Correlation Id = {id} - Elapsed time = \d+ ms\)$", endPoint.Entries[3]);
        }

        [Fact]
        public void EntriesAfterDisposeAreDroppedAndASecondDisposeWritesNothing()
        {
            var endPoint = new RecordingEndPoint();
            var block = new GalritraExecutionContext(endPoint).MonitorMethod<MonitoredExecutionBlockTests>("Once");

            // The first Dispose writes the leave entry. The late LogException and the second
            // Dispose must add nothing, so only the prefix before ':' of each entry is compared.
            block.Dispose();
            block.LogException(new InvalidOperationException("late"));
            block.Dispose();

            Assert.Equal(new[] { "Enter", "Leave" }, endPoint.Entries.Select(e => e.Split(':')[0]));
        }
    }
}
