using System;
using System.Threading;
using myBoard.Tools.Jobs;
using Xunit;

namespace myBoard.Tests
{
    public class ToolsJobTests
    {
        [Fact]
        public void JobWithIntervalRunsAgainUntilStopped()
        {
            int runs = 0;
            Job job = new Job("tick", (s, e) => Interlocked.Increment(ref runs), null, TimeSpan.FromMilliseconds(50));
            job.StartJob();
            Assert.True(Pump.Until(() => runs >= 3));

            job.StopJob();
            // Wait until the worker is idle, so a run already in progress cannot bump the count
            // after the snapshot.
            Pump.Until(() => !job.BgWorker.IsBusy);
            int stoppedAt = runs;
            // The condition never holds, so this only waits out the timeout.
            Pump.Until(() => false, 1);
            Assert.Equal(stoppedAt, runs);
        }
    }
}
