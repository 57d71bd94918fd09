/*
 * Tracks a long operation as Max and Step. Initialize sets the total and restarts the clock. Each
 * Increment adds to Step and raises NewProgress with an estimate of the time left. ReportDone
 * stops the clock and raises OperationCompleted. RequestAbort sets the flag a worker polls through
 * AbortRequested and raises OperationCancelled.
 */
using System;
using System.Diagnostics;
using RalneFen.Definitions;

namespace RalneFen.RevitLayer
{
    /// <summary>
    /// Counts the steps of a long operation, reports each one with an estimate of the seconds left, and
    /// carries the user's request to stop.
    /// </summary>
    public class ProgressCounter : IProgressCounter
    {
        private readonly Stopwatch m_stopwatch = new Stopwatch();
        private bool m_abortRequested;

        public int Max { get; set; }
        public int Step { get; set; }
        public bool AbortRequested => m_abortRequested;
        public string CurrentTaskDescription { get; set; }

        public event EventHandler<ProgressEventArgs> NewProgress;
        public event EventHandler<EventArgs> OperationCompleted;
        public event EventHandler<EventArgs> OperationCancelled;

        public void Initialize(int max)
        {
            Max = max;
            Step = 0;
            m_abortRequested = false;
            m_stopwatch.Restart();
        }

        public void Increment(int amount)
        {
            Step += amount;
            // Remaining seconds assume a steady rate: with 10 s elapsed, Step 20 and Max 100 it is
            // 10 / 20 * 80 = 40. It is 0 before any step is counted and once Step reaches Max.
            int timeRemaining = Step > 0 && Max > Step ? (int)(m_stopwatch.Elapsed.TotalSeconds / Step * (Max - Step)) : 0;
            NewProgress?.Invoke(this, new ProgressEventArgs(Max, Step, timeRemaining));
        }

        public void ReportDone()
        {
            m_stopwatch.Stop();
            OperationCompleted?.Invoke(this, EventArgs.Empty);
        }

        public void RequestAbort()
        {
            m_abortRequested = true;
            OperationCancelled?.Invoke(this, EventArgs.Empty);
        }
    }
}
