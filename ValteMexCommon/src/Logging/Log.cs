/*
 * Formats messages at three levels and writes each as one Trace line stamped with local time. The
 * Format variants build the text with the invariant culture before the plain methods run. Block
 * pairs a Begin line with an End line carrying the elapsed milliseconds, which is written when the
 * caller disposes the returned object.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace ValteMex.Logging
{
    /// <summary>
    /// Writes the product's log messages, each with its time and level, through System.Diagnostics.Trace.
    /// </summary>
    public class Log
    {
        public bool IsDebugEnabled
        {
            // Always true, so any guard on this property always builds its debug text.
            get { return true; }
        }

        public void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        public void Error(string message, Exception exception)
        {
            // The exception's ToString output (type, message, stack trace) goes on the lines after
            // the message; a null exception leaves only the message and a newline.
            Write("ERROR", message + Environment.NewLine + exception);
        }

        public void DebugFormat(string format, params object[] args)
        {
            // Invariant culture keeps numbers and dates the same on every machine.
            Debug(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public void InfoFormat(string format, params object[] args)
        {
            Info(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public void ErrorFormat(string format, params object[] args)
        {
            Error(string.Format(CultureInfo.InvariantCulture, format, args));
        }

        /// <summary>
        /// Logs the start of a block, and its end with the elapsed time when the result is disposed.
        /// </summary>
        public IDisposable Block()
        {
            // Frame 1 is the method that called Block; when no method can be resolved, the block
            // is named "block".
            string name = new StackFrame(1).GetMethod()?.Name ?? "block";
            Debug("Begin " + name);
            return new LogBlock(this, name);
        }

        private void Write(string level, string message)
        {
            // Each line reads as yyyy-MM-dd HH:mm:ss.fff, then the level, then the message.
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}", DateTime.Now, level, message));
        }

        private sealed class LogBlock : IDisposable
        {
            private readonly Log _log;
            private readonly string _name;
            /// <summary>
            /// Starts when LogBlock is built, just after the Begin line is written.
            /// </summary>
            private readonly Stopwatch _watch = Stopwatch.StartNew();

            public LogBlock(Log log, string name)
            {
                _log = log;
                _name = name;
            }

            public void Dispose()
            {
                // Each Dispose call writes a line, so disposing twice logs End twice.
                _log.Debug(string.Format(CultureInfo.InvariantCulture, "End {0} ({1} ms)", _name, _watch.ElapsedMilliseconds));
            }
        }
    }
}
