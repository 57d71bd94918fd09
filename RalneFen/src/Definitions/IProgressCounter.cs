/*
 * Contract for reporting progress: Initialize sets the maximum, Increment advances by amounts,
 * ReportDone ends the run, RequestAbort pairs with the read-only AbortRequested, and events signal
 * progress, completion and cancellation.
 */
using System;

namespace RalneFen.Definitions
{
    public interface IProgressCounter {
        int Max { get; set; }
        int Step { get; set; }
        bool AbortRequested { get; }
        string CurrentTaskDescription { get; set; }

        event EventHandler<ProgressEventArgs> NewProgress;
        event EventHandler<EventArgs> OperationCompleted;
        event EventHandler<EventArgs> OperationCancelled;

        void Initialize(int max);
        void Increment(int amount);
        void ReportDone();
        void RequestAbort();
    }
}
