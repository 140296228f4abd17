using System;
using System.IO;

namespace myBoard.Framework
{
    /// <summary>
    /// A magnet's own folder, %AppData%\myBoard\Storage\&lt;id&gt;, made when missing. The same
    /// id always gives the same folder.
    /// </summary>
    public class Storage
    {
        private DirectoryInfo _storageDirectory;

        public DirectoryInfo StorageDirectory
        {
            get { return _storageDirectory; }
        }

        public Storage(Guid magnetID)
        {
            string path = Path.Combine(Path.Combine(Path.Combine(Environment.GetEnvironmentVariable("AppData"), "myBoard"), "Storage"), magnetID.ToString());
            _storageDirectory = Directory.CreateDirectory(path);
        }
    }
}
