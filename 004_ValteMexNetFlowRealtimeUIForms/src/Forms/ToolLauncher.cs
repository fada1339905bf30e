using System;
using System.Diagnostics;
using System.IO;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Starts the toolset's tools, which are other programs: Toolset/toolset in the program folder
    /// (a stand-in, stubs/Toolset) is started with the tool's name and the device's address.
    /// </summary>
    public static class ToolLauncher
    {
        public static class PortScanner
        {
        }

        public static class ConfigViewer
        {
        }

        public static class NetflowConfigurator
        {
        }

        public static void Execute(string toolKey, string address)
        {
            Start(toolKey.Replace(" ", string.Empty), address);
        }

        /// <summary>
        /// Starts the tool of that type for the device, given its address and name.
        /// </summary>
        public static void Execute(Type tool, string toolKey, NetworkDevice device)
        {
            Start(tool.Name, device.IPAddress + " \"" + device.Name + "\"");
        }

        private static void Start(string tool, string arguments)
        {
            Process.Start(new ProcessStartInfo(Path.Combine(DirectoryHelper.ExeLocation, "Toolset", "toolset"), tool + " " + arguments)
            {
                UseShellExecute = false
            });
        }
    }
}
