/*
 * Builds a ClientInfo, sets its message, clones it and prints the original and the clone, so their
 * fields can be compared on the console.
 */
using System;
using ClientInfoObject;

namespace ClientInfoExample
{
    internal static class Program
    {
        private static void Print(string name, ClientInfo info)
        {
            // The eight placeholders follow the eight arguments in order; {3}/{4} joins the
            // directory and the file name.
            Console.WriteLine("{0}: {1} {2} {3}/{4} {5}/{6} bytes, {7}", name, info.mCommunictionState, info.mStrRemote,
                info.mDir, info.mFileName, info.mCurSizeCapture, info.mFileSize, info.mMessage);
        }

        private static void Main()
        {
            var info = new ClientInfo(CommunicationState.InProcess, "127.0.0.1", "captures", "router.cap",
                DateTime.Now.ToString("T"), DateTime.Now.ToString("T"), string.Empty, 4096, 1024, "octet", "RRQ");
            info.mMessage = "transfer running";
            var copy = (ClientInfo)info.Clone();
            Print("original", info);
            Print("clone", copy);
        }
    }
}
