using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    /// <summary>
    /// An interface of a device: one row of the main window's grid, with its traffic in bits per
    /// second as the traffic monitor last measured it.
    /// </summary>
    public class NetworkInterfaceInfo
    {
        public NetworkInterfaceInfo()
        {
        }

        public NetworkInterfaceInfo(NetworkDevice device, int snmpIndex, string name)
        {
            Device = device;
            SnmpIndex = snmpIndex;
            InterfaceName = name;
        }

        [XmlIgnore]
        [Browsable(false)]
        public NetworkDevice Device { get; set; }

        public string DeviceIPAddress
        {
            get { return Device.IPAddress; }
        }

        public string DeviceName
        {
            get { return Device.Name; }
        }

        public int SnmpIndex { get; set; }

        public string InterfaceName { get; set; }

        [XmlIgnore]
        public long InTraffic { get; set; }

        [XmlIgnore]
        public long OutTraffic { get; set; }

        [XmlIgnore]
        public bool SendingNetFlow { get; set; }

        [XmlIgnore]
        public Image SendingNetFlowImage { get; set; }
    }

    /// <summary>
    /// Interfaces keyed by SNMP index. The indexer returns null for an index that is not there.
    /// Interfaces added without a device (as XML reading does) get the owner's.
    /// </summary>
    public class NetworkInterfaceInfoCollection : IEnumerable<NetworkInterfaceInfo>
    {
        private readonly Dictionary<int, NetworkInterfaceInfo> _items = new Dictionary<int, NetworkInterfaceInfo>();
        private readonly NetworkDevice _owner;

        internal NetworkInterfaceInfoCollection(NetworkDevice owner)
        {
            _owner = owner;
        }

        public NetworkInterfaceInfoCollection(NetworkInterfaceInfoCollection source)
        {
            foreach (NetworkInterfaceInfo info in source)
                Add(info);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public NetworkInterfaceInfo this[int snmpIndex]
        {
            get
            {
                NetworkInterfaceInfo info;
                _items.TryGetValue(snmpIndex, out info);
                return info;
            }
        }

        public void Add(NetworkInterfaceInfo info)
        {
            if (info.Device == null)
                info.Device = _owner;
            _items[info.SnmpIndex] = info;
        }

        public bool Contains(int snmpIndex)
        {
            return _items.ContainsKey(snmpIndex);
        }

        public void Remove(int snmpIndex)
        {
            _items.Remove(snmpIndex);
        }

        public IEnumerator<NetworkInterfaceInfo> GetEnumerator()
        {
            return _items.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
