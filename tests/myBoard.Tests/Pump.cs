using System;
using System.Windows.Threading;

namespace myBoard.Tests
{
    /// <summary>
    /// Runs this thread's dispatcher until the condition holds or the time is up.
    /// </summary>
    static class Pump
    {
        public static bool Until(Func<bool> condition, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherTimer poll = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(10) };
            poll.Tick += (s, e) => { if (condition() || DateTime.Now > end) frame.Continue = false; };
            poll.Start();
            Dispatcher.PushFrame(frame);
            poll.Stop();
            return condition();
        }
    }
}
