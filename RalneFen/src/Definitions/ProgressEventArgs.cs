/*
 * Event payload that fixes a maximum, a current step and a remaining-time figure in readonly
 * fields at construction; nothing changes them afterwards.
 */
using System;


namespace RalneFen.Definitions
{
    public class ProgressEventArgs : EventArgs
    {
        public readonly int Max;
        public readonly int Step;
        public readonly int TimeRemaining;

        public ProgressEventArgs(int max, int step, int timeRemaining)
        {
            Max = max;
            Step = step;
            TimeRemaining = timeRemaining;
        }
    }
}
