using System;
using System.Windows.Forms;

namespace CommonLibraries
{
    /// <summary>
    /// Runs the last queued action once, on the UI thread, when the delay has passed with no
    /// newer call. Each call replaces the pending action and restarts the delay.
    /// </summary>
    public class DeferredAction
    {
        private Timer timer;
        private Action action;

        public DeferredAction(int milliseconds)
        {
            timer = new Timer();
            timer.Interval = milliseconds;
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                action();
            };
        }

        public void UpdateDeferredAction(Action action)
        {
            this.action = action;
            timer.Stop();
            timer.Start();
        }
    }
}
