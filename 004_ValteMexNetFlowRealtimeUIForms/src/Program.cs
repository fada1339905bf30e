/*
 * Entry point: runs the application singleton with the command-line arguments on a single-threaded
 * apartment thread, as Windows Forms requires.
 */
using System;

namespace ValteMex.NetFlowRealtime.UI
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            NetFlowApplication.Instance.Run(args);
        }
    }
}
