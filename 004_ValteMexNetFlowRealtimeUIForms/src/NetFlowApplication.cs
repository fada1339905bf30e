/*
 * Runs one analyzer per user and lets later starts hand their command lines to it. Run first tries
 * to pass its arguments to a running analyzer through the port kept in instance.port. If that
 * fails, it becomes the running analyzer: it parses its own start data, listens on a loopback
 * port, writes that port to the file and runs the configuration window. A background thread reads
 * each later start's arguments and passes them to ChangeRuntimeData on the window's thread, which
 * raises RuntimeDataChange (a handler may cancel) and then RuntimeDataChanged. At exit the
 * listener stops and the settings and recent files are saved.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ValteMex.Common.ApplicationServices;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlowRealtime.UI.Forms;
using ValteMex.NetFlowRealtime.UI.Properties;

namespace ValteMex.NetFlowRealtime.UI
{
    /// <summary>
    /// The analyzer: runs the configuration window with the command line's start data, and holds
    /// what its windows share. One analyzer runs per user; a second start hands its command line
    /// to it over a loopback socket whose port is kept in instance.port, and ends.
    /// </summary>
    public class NetFlowApplication
    {
        private static readonly NetFlowApplication __instance = new NetFlowApplication();
        private static readonly RecentFileList __recentFileList = new RecentFileList();
        private static IServiceRegistry __portRegistry;

        public static NetFlowApplication Instance
        {
            get { return __instance; }
        }

        /// <summary>
        /// Null when the analyzer was started without a device.
        /// </summary>
        public static RuntimeData RuntimeData { get; private set; }

        /// <summary>
        /// The service names that each new capture starts with, kept in ServicePorts.csv.
        /// </summary>
        public static IServiceRegistry PortRegistry
        {
            get
            {
                // Built on first read; the data folder is made first because the registry's file
                // lives in it.
                if (__portRegistry == null)
                {
                    DirectoryHelper.EnsureDirectoryExists(DirectoryHelper.ApplicationDataLocation);
                    __portRegistry = new ServiceRegistry(Path.Combine(DirectoryHelper.ApplicationDataLocation, "ServicePorts.csv"));
                }
                return __portRegistry;
            }
        }

        public static RecentFileList RecentFileList
        {
            get { return __recentFileList; }
        }

        private static string InstanceFile
        {
            get { return Path.Combine(DirectoryHelper.ApplicationDataLocation, "instance.port"); }
        }

        public event EventHandler<RuntimeDataChangeEventArgs> RuntimeDataChange;
        public event EventHandler<RuntimeDataChangedEventArgs> RuntimeDataChanged;

        public void Run(string[] args)
        {
            if (PassToRunningInstance(args))
                return;
            RuntimeData = RuntimeData.Parse(args);
            Application.EnableVisualStyles();
            // Port 0 lets the system pick a free loopback port; the chosen port is then read from
            // LocalEndpoint and written to instance.port for later starts.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            DirectoryHelper.EnsureDirectoryExists(DirectoryHelper.ApplicationDataLocation);
            File.WriteAllText(InstanceFile, ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            // A background thread, so it does not keep the process alive once the configuration
            // window has closed.
            new Thread(() => AcceptRuntimeData(listener)) { Name = "Second start", IsBackground = true }.Start();

            Application.Run(ConfigurationForm.Instance);

            // Stopping the listener makes the blocked AcceptTcpClient throw a SocketException,
            // which ends the accepting thread.
            listener.Stop();
            Settings.Default.Save();
            RecentFileList.Save();
        }

        /// <summary>
        /// Takes the start data of a second start, unless a RuntimeDataChange handler cancels.
        /// </summary>
        internal void ChangeRuntimeData(string[] args)
        {
            var data = RuntimeData.Parse(args);
            // Arguments without device=... parse to null and leave the current start data as it
            // is.
            if (data == null)
                return;
            var change = new RuntimeDataChangeEventArgs();
            if (RuntimeDataChange != null)
                RuntimeDataChange(this, change);
            if (change.Cancel)
                return;
            RuntimeData = data;
            if (RuntimeDataChanged != null)
                RuntimeDataChanged(this, new RuntimeDataChangedEventArgs());
        }

        private static bool PassToRunningInstance(string[] args)
        {
            try
            {
                // A missing file or folder (IOException), text that is not a number
                // (FormatException) or a port nobody listens on (SocketException, as with a file
                // left by an analyzer that has exited) returns false, so this start becomes the
                // running analyzer.
                int port = int.Parse(File.ReadAllText(InstanceFile));
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    using (var writer = new StreamWriter(client.GetStream()))
                        writer.Write(string.Join("\n", args));
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is FormatException || ex is SocketException)
            {
                return false;
            }
        }

        private void AcceptRuntimeData(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream()))
                    {
                        // Empty entries are dropped. BeginInvoke runs ChangeRuntimeData and its
                        // event handlers on the configuration window's thread rather than on this
                        // one.
                        string[] args = reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        ConfigurationForm.Instance.BeginInvoke(new MethodInvoker(() => ChangeRuntimeData(args)));
                    }
                }
            }
            catch (SocketException)
            {
                // The listener was stopped at exit.
            }
        }
    }
}
