using System;
using System.IO;

namespace myBoard.Framework
{
    public static class ExceptionsManager
    {
        /// <summary>
        /// Writes a dated entry to %AppData%\&lt;application&gt;\errors.log, making the folder.
        /// It runs inside the unhandled-exception handlers, so it never throws.
        /// </summary>
        public static void LogException(string application, Exception exception, bool append)
        {
            try
            {
                string directory = Path.Combine(Environment.GetEnvironmentVariable("AppData"), application);
                Directory.CreateDirectory(directory);
                using (StreamWriter writer = new StreamWriter(Path.Combine(directory, "errors.log"), append))
                {
                    writer.WriteLine(DateTime.Now.ToString("u"));
                    writer.WriteLine(exception != null ? exception.ToString() : "An error was reported without an exception object.");
                    writer.WriteLine();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
