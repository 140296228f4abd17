using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using myBoard.Framework;
using myBoard.Framework.Jobs;
using Xunit;

namespace myBoard.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void StorageGivesOneExistingFolderPerId()
        {
            using (TempAppData appData = new TempAppData())
            {
                Guid id = Guid.NewGuid();
                Storage first = new Storage(id);
                Storage again = new Storage(id);
                Storage other = new Storage(Guid.NewGuid());

                Assert.True(first.StorageDirectory.Exists);
                Assert.Equal(Path.Combine(appData.Path, "myBoard", "Storage", id.ToString()), first.StorageDirectory.FullName);
                Assert.Equal(first.StorageDirectory.FullName, again.StorageDirectory.FullName);
                Assert.NotEqual(first.StorageDirectory.FullName, other.StorageDirectory.FullName);
                Assert.True(other.StorageDirectory.Exists);
            }
        }

        [Fact]
        public void ExceptionsManagerAppendsEntriesAndNeverThrows()
        {
            using (TempAppData appData = new TempAppData())
            {
                ExceptionsManager.LogException("myBoard", new InvalidOperationException("first fault"), true);
                ExceptionsManager.LogException("myBoard", null, true);

                string log = File.ReadAllText(Path.Combine(appData.Path, "myBoard", "errors.log"));
                Assert.Contains("InvalidOperationException: first fault", log);
                Assert.Contains("without an exception object", log);

                // An application name that cannot be a folder: the handler must still not throw.
                ExceptionsManager.LogException("bad\0name", new Exception(), true);
            }
        }

        [Fact]
        public void JobWithoutIntervalRunsOnceAndCompletes()
        {
            int runs = 0;
            object result = null;
            Job job = new Job("once", (s, e) => { Interlocked.Increment(ref runs); e.Result = e.Argument; }, "arg");
            job.RunWorkerCompleted += (sender, args) => result = args.Result;
            job.StartJob();

            Assert.True(Pump.Until(() => result != null));
            Pump.Until(() => false, 1);
            Assert.Equal(1, runs);
            Assert.Equal("arg", result);
        }

        [Fact]
        public void JobTimeoutCancelsARunStillGoing()
        {
            bool sawCancel = false;
            bool completed = false;
            Job job = null;
            job = new Job("slow", (s, e) =>
            {
                BackgroundWorker worker = (BackgroundWorker)s;
                DateTime end = DateTime.Now.AddSeconds(5);
                while (!worker.CancellationPending && DateTime.Now < end)
                    Thread.Sleep(10);
                sawCancel = worker.CancellationPending;
            }, null, TimeSpan.Zero, TimeSpan.FromMilliseconds(100));
            job.RunWorkerCompleted += (sender, args) => completed = true;
            job.StartJob();

            Assert.True(Pump.Until(() => completed));
            Assert.True(sawCancel);
        }

        [Fact]
        public void JobProgressReachesProgressChanged()
        {
            int progress = -1;
            Job job = new Job("progress", (s, e) => ((BackgroundWorker)s).ReportProgress(42));
            job.ProgressChanged += (sender, args) => progress = args.ProgressPercentage;
            job.StartJob();

            Assert.True(Pump.Until(() => progress == 42));
        }
    }
}
