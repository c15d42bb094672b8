// Stand-in for the Windows multimedia timer (winmm.dll), which Mono does not have. One
// background thread raises Tick every Period ms while the timer runs.
using System;
using System.Threading;

namespace Multimedia
{
    public enum TimerMode
    {
        Periodic
    }

    public class Timer
    {
        private readonly object sync = new object();
        private Thread thread;
        private bool running;
        private bool disposed;
        private DateTime due;

        public TimerMode Mode { get; set; }
        public int Resolution { get; set; }
        public int Period { get; set; }

        public bool IsRunning
        {
            get { return this.running; }
        }

        public event EventHandler Tick;

        public void Start()
        {
            lock (this.sync)
            {
                this.running = true;
                this.due = DateTime.UtcNow.AddMilliseconds(this.Period);
                if (this.thread == null)
                {
                    this.thread = new Thread(this.Run);
                    this.thread.IsBackground = true;
                    this.thread.Start();
                }
                Monitor.PulseAll(this.sync);
            }
        }

        /// <summary>
        /// Returns at once, also while a Tick handler runs; that tick finishes on its own.
        /// </summary>
        public void Stop()
        {
            lock (this.sync)
            {
                this.running = false;
                Monitor.PulseAll(this.sync);
            }
        }

        public void Dispose()
        {
            lock (this.sync)
            {
                this.running = false;
                this.disposed = true;
                Monitor.PulseAll(this.sync);
            }
        }

        /// <summary>
        /// The one tick thread, so ticks never overlap. The lock is not held while Tick runs, so
        /// a handler may call Start and Stop.
        /// </summary>
        private void Run()
        {
            while (true)
            {
                lock (this.sync)
                {
                    while (true)
                    {
                        if (this.disposed)
                            return;
                        TimeSpan wait = this.due - DateTime.UtcNow;
                        if (!this.running)
                            Monitor.Wait(this.sync);
                        else if (wait > TimeSpan.Zero)
                            Monitor.Wait(this.sync, wait);
                        else
                            break;
                    }
                    this.due = this.due.AddMilliseconds(this.Period);
                    if (this.due < DateTime.UtcNow)
                        this.due = DateTime.UtcNow.AddMilliseconds(this.Period);
                }

                EventHandler tick = this.Tick;
                if (tick != null)
                    tick(this, EventArgs.Empty);
            }
        }
    }
}
