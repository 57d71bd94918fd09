/*
 * One log entry; a new item is Info level, with no exception and an empty, not null, description.
 */
using System;

namespace RalneFen.Definitions
{
    [Serializable]
    public class LogItem
    {
        public LogItem()
        {
            LogType = ELogType.Info;
            Exception = null;
            Description = string.Empty;

        }
        public ELogType LogType { get; set; }
        public Exception Exception { get; set; }
        public string Description { get; set; }

    }
}
