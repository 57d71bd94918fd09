namespace RalneFen.Logging
{
    /// <summary>
    /// Kind of a log entry, from most to least severe. Info, Information and INFORMATION are one kind.
    /// </summary>
    public enum LogEntryType
    {
        Error = 1,
        Warning = 2,
        Information = 3,
        Info = Information,
        INFORMATION = Information,
        Activity = 4,
        Debug = 5,
        Verbose = 6
    }
}
