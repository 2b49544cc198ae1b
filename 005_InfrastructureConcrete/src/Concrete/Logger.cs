/*
 * Implements ILogger by formatting each entry as one text line and appending it under a
 * process-wide lock; both Info overloads and Fatal end in the same private Write.
 */
using System;
using System.IO;
using Infrastructure.Abstract;

namespace Infrastructure.Concrete
{
    /// <summary>
    /// Appends timestamped lines to log.txt beside the program. Every port's reader logs, so
    /// writes are serialized.
    /// </summary>
    public class Logger : ILogger
    {
        private static readonly object FileLock = new object();

        /// <summary>
        /// BaseDirectory is the application's base folder, not the working directory, so the file's
        /// location does not depend on where the process was started.
        /// </summary>
        private static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Info(Exception exception)
        {
            // A null exception yields empty text after the level tag, and the line is still
            // written.
            Write("INFO", exception?.ToString());
        }

        public void Fatal(Exception exception)
        {
            Write("FATAL", exception?.ToString());
        }

        private static void Write(string level, string text)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {text}{Environment.NewLine}";
            lock (FileLock)
            {
                // AppendAllText creates the file when it is missing; an IO failure propagates to
                // the caller.
                File.AppendAllText(LogFile, line);
            }
        }
    }
}
