using System;
using System.Globalization;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// An interface of an exporter, known by the SNMP index that its flows carry as input or output.
    /// </summary>
    public class NetworkInterface
    {
        internal NetworkInterface(NetFlowCollector collector, ushort snmpIndex)
        {
            Collector = collector;
            SNMPIndex = snmpIndex;
            Name = string.Format(CultureInfo.InvariantCulture, "Interface {0}", snmpIndex);
        }

        public NetFlowCollector Collector { get; private set; }

        public ushort SNMPIndex { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// When a datagram last carried a flow through this interface (local time).
        /// </summary>
        public DateTime LastSeen { get; internal set; }
    }
}
