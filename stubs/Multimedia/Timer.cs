// SKELETON: to be replaced by the multimedia timer stand-in.
using System;

namespace Multimedia
{
    public enum TimerMode
    {
        OneShot,
        Periodic
    }

    public class Timer
    {
        public TimerMode Mode { get; set; }
        public int Resolution { get; set; }
        public int Period { get; set; }
        public bool IsRunning { get; private set; }
        public event EventHandler Tick;
        public void Start() { IsRunning = true; }
        public void Stop() { IsRunning = false; }
        public void Dispose() { Stop(); }
    }
}
