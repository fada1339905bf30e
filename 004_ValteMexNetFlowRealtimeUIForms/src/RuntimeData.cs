using System;
using System.Collections.Generic;
using System.Drawing;
using ValteMex.Common;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI
{
    /// <summary>
    /// Start data from a command line of name=value arguments:
    /// device=ADDRESS [port=N] [interfaces=N,N...] and either community=TEXT (SNMP v1/v2c) or
    /// user=NAME [context=NAME] [auth=MD5|SHA1 authpassword=TEXT] [priv=DES|AES privpassword=TEXT] (SNMPv3).
    /// </summary>
    public class RuntimeData
    {
        public int? Port { get; private set; }

        /// <summary>
        /// The device to capture, named by its address; its interfaces are named "..." until the
        /// device lookup reads their names.
        /// </summary>
        public NetworkDevice Device { get; private set; }

        /// <summary>
        /// Null when the arguments name no device.
        /// </summary>
        public static RuntimeData Parse(string[] args)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string arg in args)
            {
                int split = arg.IndexOf('=');
                if (split > 0)
                    values[arg.Substring(0, split).TrimStart('-', '/')] = arg.Substring(split + 1);
            }
            string address, text;
            if (!values.TryGetValue("device", out address))
                return null;

            var data = new RuntimeData { Device = new NetworkDevice(address, address, new VendorInfo("Unknown", new Bitmap(16, 16))) };
            if (values.TryGetValue("port", out text))
                data.Port = int.Parse(text);
            if (values.TryGetValue("interfaces", out text))
            {
                foreach (string index in text.Split(','))
                    data.Device.Interfaces.Add(new NetworkInterfaceInfo(data.Device, int.Parse(index), "..."));
            }
            if (values.TryGetValue("community", out text))
            {
                data.Device.Credentials = new SNMPCredentialsV2(text);
            }
            else if (values.TryGetValue("user", out text))
            {
                data.Device.Credentials = new SNMPCredentialsV3
                {
                    UserName = text,
                    ContextName = Value(values, "context", string.Empty),
                    AuthenticationType = EnumHelper.ParseEnum<AuthenticationTypes>(Value(values, "auth", "NoAuthentication")),
                    AuthenticationPassword = Value(values, "authpassword", string.Empty),
                    PrivacyType = EnumHelper.ParseEnum<PrivacyTypes>(Value(values, "priv", "NoAuthentication")),
                    PrivacyPassword = Value(values, "privpassword", string.Empty)
                };
            }
            return data;
        }

        private static string Value(Dictionary<string, string> values, string name, string defaultValue)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : defaultValue;
        }
    }
}
