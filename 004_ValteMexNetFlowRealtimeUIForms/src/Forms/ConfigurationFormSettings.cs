/*
 * Per-user settings kept through the .NET settings base: the last capture file path and a device
 * list.
 */
using System.Collections.Generic;
using System.Configuration;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    public sealed class ConfigurationFormSettings : FormSettings
    {
        [UserScopedSetting]
        public string LastCaptureFile
        {
            get { return (string)this["LastCaptureFile"]; }
            set { this["LastCaptureFile"] = value; }
        }

        /// <summary>
        /// The devices of the last run, with their interfaces, kept as XML.
        /// </summary>
        [UserScopedSetting]
        [SettingsSerializeAs(SettingsSerializeAs.Xml)]
        public List<NetworkDevice> DeviceList
        {
            get
            {
                // Created on first read when nothing is stored, so callers always get a list they
                // can add to, and the additions stay in the settings object.
                if (this["DeviceList"] == null)
                    this["DeviceList"] = new List<NetworkDevice>();
                return (List<NetworkDevice>)this["DeviceList"];
            }
        }
    }
}
