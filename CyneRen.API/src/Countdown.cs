/*
 * Lets threads block in Wait until Signal has been called total times, counting down atomically
 * and releasing every waiter at once through a manual-reset event.
 */
using System;
using System.Threading;

namespace CyneRen.API
{
    public class Countdown : IDisposable
    {
        readonly ManualResetEvent done;
        readonly int total;
        long current;
        public Countdown(int total)
        {
            this.total = total;
            current = total;
            // A zero total has nothing to count down, so it starts released.
            done = new ManualResetEvent(total <= 0);
        }
        public void Signal()
        {
            // Only the call that reaches exactly zero sets the event; extra calls push the count
            // negative and change nothing.
            if (Interlocked.Decrement(ref current) == 0)
            {
                done.Set();
            }
        }
        public void Wait()
        {
            done.WaitOne();
        }
        public void Dispose()
        {
            done.Dispose();
        }
    }
}
