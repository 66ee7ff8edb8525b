using System;
using System.Linq;
using System.Timers;
using Evmeria.PrivoFen.Logging;

namespace VelroVia.API
{
    /// <summary>
    /// Base for a repeating job: each tick runs DoWork once, then the timer waits TimerInterval ms
    /// before the next tick. Overrides of DoWork must end by calling base.DoWork(), since only that
    /// path, or a DoWork that throws, clears m_running and restarts the timer.
    /// </summary>
    public abstract class EvmeriaService : IDisposable
    {

        public int TimerInterval
        {
            get { return m_totalInterval; }
            set { m_totalInterval = value; }
        }
        public int ApiInterval
        {
            get { return m_ApiInterval; }
            set { m_ApiInterval = value; }
        }
        int m_totalInterval = 10000;
        int m_ApiInterval = 60000;
        bool m_paused;

        bool m_running;
        bool m_stopped;
        DateTime m_lastStarted;
        Timer m_timer;
        public EvmeriaService()
        {
            m_timer = new Timer();
            m_timer.Elapsed += new ElapsedEventHandler(m_timer_Elapsed);
        }

        /// <summary>
        /// m_running skips ticks that arrive while a run is still in progress. If DoWork throws
        /// before reaching the base call, WorkComplete runs here instead, so the next tick still
        /// comes.
        /// </summary>
        void m_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!m_running)
            {
                Logger.LogInfo(this.ToString(), "Timer elapsed, service not running", false);
                // Stopped before the work so the auto-resetting timer does not fire again during a
                // long run; WorkComplete restarts it.
                m_timer.Stop();
                Logger.LogInfo(this.ToString(), "Timer stopped", false);
                m_running = true;
                Logger.LogInfo(this.ToString(), "Running set to true, calling dowork()", false);
                try
                {
                    DoWork();

                }
                catch (Exception ex)
                {
                    Logger.LogError(this.ToString(), ex.Message, true);
                    if (ex.InnerException != null)
                        Logger.LogError(this.ToString(), ex.InnerException.Message, true);
                    WorkComplete();
                }
                Logger.LogInfo(this.ToString(), "dowork() complete and out of base class", false);
            }
        }

        protected virtual void DoWork()
        {
            try
            {
                Logger.LogInfo(this.ToString(), "workcomplete() about to be called from virtual dowork()", true);
                WorkComplete();
            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), ex.Message, true);
                if (ex.InnerException != null)
                    Logger.LogError(this.ToString(), ex.InnerException.Message, true);

            }
        }

        void WorkComplete()
        {
            try
            {
                m_running = false;
                Logger.LogInfo(this.ToString(), "WorkComplete for service, checking status before sleep", false);
                // While paused the timer is left stopped; ContinueService restarts it with the
                // interval PauseService set. Once stopped, only StartService restarts it.
                if (!m_paused && !m_stopped)
                {
                    m_lastStarted = DateTime.Now;
                    m_timer.Interval = m_totalInterval;
                    Logger.LogInfo(this.ToString(), string.Format("timer interval is  {0}", m_totalInterval.ToString()), false);
                    Logger.LogInfo(this.ToString(), "Timer starting", false);
                    m_timer.Start();
                    Logger.LogInfo(this.ToString(), "Timer Started", false);
                }



            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), ex.Message, true);
                if (ex.InnerException != null)
                    Logger.LogError(this.ToString(), ex.InnerException.Message, true);
            }
        }

        public void StartService()
        {
            try
            {
                m_stopped = false;
                m_lastStarted = DateTime.Now;
                // The first run comes after one second; later runs use TimerInterval.
                m_timer.Interval = 1000;
                m_timer.Start();


            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), ex.Message, true);
                if (ex.InnerException != null)
                    Logger.LogError(this.ToString(), ex.InnerException.Message, true);
            }
        }

        public void PauseService()
        {
            try
            {
                TimeSpan timeElapsed = DateTime.Now.Subtract(m_lastStarted);
                double elapsedmills = timeElapsed.TotalMilliseconds;

                // Example: with TimerInterval 10000, pausing 3000 ms after the last restart leaves
                // 7000, so ContinueService fires 7000 ms later. Zero or negative (paused during or
                // after a long run) falls back to the full interval.
                int remainingInterval = m_totalInterval - (int)elapsedmills;

                if (remainingInterval <= 0)
                    remainingInterval = m_totalInterval; //lets be safe...

                m_paused = true; //main loop will not start the timer
                m_timer.Interval = remainingInterval; //We need to do this first if we are currently between loops
                m_timer.Stop(); //in case this is happening between ticks, stop the timer!



            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), ex.Message, true);
                if (ex.InnerException != null)
                    Logger.LogError(this.ToString(), ex.InnerException.Message, true);
            }
        }

        public void ContinueService()
        {
            try
            {
                m_paused = false;
                m_timer.Start();
                //if workComplete() has been executed, it will reset m_timer back to its original counter. 
            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), ex.Message, true);
                if (ex.InnerException != null)
                    Logger.LogError(this.ToString(), ex.InnerException.Message, true);
            }
        }

        public void StopService()
        {
            try
            {
                // A run in progress does not restart the timer in WorkComplete.
                m_stopped = true;
                m_timer.Stop();
            }
            catch (Exception ex)
            {
                Logger.LogError(this.ToString(), ex.Message, true);
                if (ex.InnerException != null)
                    Logger.LogError(this.ToString(), ex.InnerException.Message, true);
            }
        }

        public void Dispose()
        {
            if (m_running)
                StopService();
            m_timer.Dispose();
        }

    }
}
