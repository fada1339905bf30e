/*
 * Holds one NetFlow exporter: its name, address, vendor details and interfaces, with its SNMP
 * credentials kept out of the XML. Disposing the device disposes its vendor details.
 */
using System;
using System.Xml.Serialization;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    /// <summary>
    /// A device that exports NetFlow, with its interfaces. The main window keeps its devices
    /// between runs as XML.
    /// </summary>
    public class NetworkDevice : IDisposable
    {
        public NetworkDevice() : this(null, null, new VendorInfo())
        {
        }

        public NetworkDevice(string name, string ipAddress, VendorInfo vendor)
        {
            Name = name;
            IPAddress = ipAddress;
            VendorInfo = vendor;
            // The collection is given this device, so an interface added without a device, as when
            // read from XML, takes this device as its Device.
            Interfaces = new NetworkInterfaceInfoCollection(this);
        }

        public string Name { get; set; }

        public string IPAddress { get; set; }

        public VendorInfo VendorInfo { get; set; }

        [XmlIgnore]
        public ISNMPCredentials Credentials { get; set; }

        public NetworkInterfaceInfoCollection Interfaces { get; private set; }

        public void Dispose()
        {
            // The property setter can leave VendorInfo null, so it is checked before disposing.
            if (VendorInfo != null)
                VendorInfo.Dispose();
        }
    }
}
