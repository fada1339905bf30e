/*
 * Reads the vendor table once in the constructor and answers every lookup from memory. Each
 * GetVendorInfo call builds a new VendorInfo with a fresh icon.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.VendorIcons
{
    /// <summary>
    /// Vendor names by enterprise number (the number after 1.3.6.1.4.1 in a sysObjectID), read from
    /// Discovery.cfg: "number=name" lines, '#' starts a comment. The icons are blank placeholders.
    /// </summary>
    public class DiscoveryDB
    {
        private const string Enterprises = "1.3.6.1.4.1.";
        private const string UnknownVendor = "Unknown";
        /// <summary>
        /// Keys are enterprise numbers as text, compared with the default case-sensitive comparer.
        /// </summary>
        private readonly Dictionary<string, string> _vendors = new Dictionary<string, string>();

        public DiscoveryDB(string path)
        {
            // A missing file makes ReadAllLines throw, so the constructor fails.
            foreach (string line in File.ReadAllLines(path))
            {
                // Text from the first '#' on is dropped, then the rest is split at the first '='
                // only: "123 = Example # note" gives key "123" and name "Example". Lines without
                // '=' are ignored, and a repeated number replaces the earlier name.
                string[] fields = line.Split('#')[0].Split(new[] { '=' }, 2);
                if (fields.Length == 2)
                    _vendors[fields[0].Trim()] = fields[1].Trim();
            }
        }

        public static string DefaultLocation
        {
            get { return Path.Combine(DirectoryHelper.ExeLocation, "Discovery.cfg"); }
        }

        public Image GetUnknownVendorIcon()
        {
            // A new blank 16 by 16 bitmap on each call, which the VendorInfo holding it disposes.
            return new Bitmap(16, 16);
        }

        public VendorInfo GetVendorInfo(string sysObjectID)
        {
            string name = null;
            if (sysObjectID.StartsWith(Enterprises))
                _vendors.TryGetValue(sysObjectID.Substring(Enterprises.Length).Split('.')[0], out name);
            return new VendorInfo(name ?? UnknownVendor, GetUnknownVendorIcon()) { DeviceType = sysObjectID };
        }
    }
}
