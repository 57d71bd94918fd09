/*
 * Measures time between trace points: each TraceLine writes the milliseconds since construction or
 * since the previous TraceLine, then restarts the timer.
 */
using System.Diagnostics;

namespace Obsatia.Technics.Catalog
{
    public class CatalogTracer
    {
        Stopwatch m_stopwatch = null;
        public CatalogTracer()
        {
            m_stopwatch = Stopwatch.StartNew();
        }

        public void TraceLine(string message)
        {
            m_stopwatch.Stop();
            Trace.WriteLine(message + " execute, time: " + m_stopwatch.ElapsedMilliseconds.ToString() + " milliseconds.");

            m_stopwatch = Stopwatch.StartNew();
        }
    }
}
