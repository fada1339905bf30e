/*
 * Captures what Log writes to System.Diagnostics.Trace by attaching a temporary listener, then
 * checks that a block logs a begin/end pair and that a format call logs the level followed by the
 * formatted text.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ValteMex.Logging;
using Xunit;

namespace ValteMex.Common.Tests
{
    public class LogTests
    {
        private sealed class Recorder : TraceListener
        {
            public readonly List<string> Lines = new List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message) { Lines.Add(message); }
        }

        /// <summary>
        /// Only WriteLine calls are kept, one entry per call. The listener is removed in finally,
        /// so a failing action cannot leave it attached to the process-wide Trace.Listeners, where
        /// it would collect lines from later tests.
        /// </summary>
        private static List<string> Record(System.Action action)
        {
            var recorder = new Recorder();
            Trace.Listeners.Add(recorder);
            try { action(); }
            finally { Trace.Listeners.Remove(recorder); }
            return recorder.Lines;
        }

        [Fact]
        public void BlockLogsItsStartAndItsEnd()
        {
            var lines = Record(() => { using (new Log().Block()) { } });

            Assert.Equal(2, lines.Count);
            Assert.Contains("Begin", lines[0]);
            Assert.Matches(@"End .* \(\d+ ms\)$", lines[1]);
        }

        [Fact]
        public void FormatCallsFormatTheirArgumentsWithTheLevel()
        {
            var lines = Record(() => new Log().ErrorFormat("port {0} of {1}", 2055, "router"));

            Assert.Single(lines);
            Assert.EndsWith("ERROR port 2055 of router", lines[0]);
        }
    }
}
