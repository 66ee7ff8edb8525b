/*
 * Measures time in milliseconds: Lap returns the time since the previous lap, or since Start for
 * the first lap, and keeps the watch running, while Stop returns the total time.
 */
using System.Diagnostics;

namespace VelroVia.API.Diagnostics
{
    public class StopWatch
    {
        private Stopwatch m_watch;

        private long m_accLapTime;

        public StopWatch()
        {
            this.m_watch = new Stopwatch();
            this.Reset();
        }

        public void Start()
        {
            this.m_watch.Start();
        }

        public long Lap()
        {
            this.m_watch.Stop();
            long result = this.m_watch.ElapsedMilliseconds;
            // For example, laps taken at 300 and 750 ms elapsed return 300, then 450.
            result -= this.m_accLapTime;
            this.m_accLapTime = this.m_watch.ElapsedMilliseconds;
            this.m_watch.Start();
            return result;
        }

        public long Stop()
        {
            this.m_watch.Stop();
            return this.m_watch.ElapsedMilliseconds;
        }

        public void Reset()
        {
            this.m_watch.Reset();
            // The lap mark is cleared along with the watch, so the first lap after Reset counts
            // from zero.
            this.m_accLapTime = 0L;
        }
    }
}
