/*
 * Holds a vendor's name, device type and icon; the icon is skipped by XML serialization and
 * released on Dispose.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    public class VendorInfo : IDisposable
    {
        public VendorInfo()
        {
        }

        public VendorInfo(string name, Image icon)
        {
            Name = name;
            VendorIcon = icon;
        }

        public string Name { get; set; }

        /// <summary>
        /// The device's sysObjectID.
        /// </summary>
        public string DeviceType { get; set; }

        [XmlIgnore]
        public Image VendorIcon { get; set; }

        public void Dispose()
        {
            // Dispose releases the icon image, so the VendorInfo owns whatever Image it was given.
            if (VendorIcon != null)
                VendorIcon.Dispose();
        }
    }
}
