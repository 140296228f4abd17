using System;
using System.IO;
using Xunit;

// %AppData% is one variable for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace myBoard.Tests
{
    /// <summary>
    /// Points %AppData% at a new temporary folder, and back when disposed.
    /// </summary>
    sealed class TempAppData : IDisposable
    {
        private readonly string _previous = Environment.GetEnvironmentVariable("AppData");
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "myBoard.Tests." + Guid.NewGuid());

        public TempAppData()
        {
            Directory.CreateDirectory(Path);
            Environment.SetEnvironmentVariable("AppData", Path);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("AppData", _previous);
            Directory.Delete(Path, true);
        }
    }
}
