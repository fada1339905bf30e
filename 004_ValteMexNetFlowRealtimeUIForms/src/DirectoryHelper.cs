using System;
using System.IO;

namespace ValteMex.NetFlowRealtime.UI
{
    public static class DirectoryHelper
    {
        /// <summary>
        /// The program's folder, ending with a directory separator.
        /// </summary>
        public static string ExeLocation
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static string MyDocumentsLocation
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments); }
        }

        public static string CaptureDocumentsDirectory
        {
            get { return Path.Combine(MyDocumentsLocation, "Flow Captures"); }
        }

        /// <summary>
        /// Where the analyzer keeps its devices, service names and running-instance port.
        /// </summary>
        public static string ApplicationDataLocation
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValteMex", "NetFlow Realtime"); }
        }

        public static void EnsureDirectoryExists(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }
    }
}
