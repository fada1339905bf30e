using System;
using System.Net;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// One flow of a NetFlow version 5 export, with its end time on this machine's clock.
    /// </summary>
    public class NetFlowRecord
    {
        public DateTime Time { get; set; }

        public IPAddress SourceAddress { get; set; }

        public IPAddress DestAddress { get; set; }

        public int SourcePort { get; set; }

        public int DestPort { get; set; }

        public byte Protocol { get; set; }

        public long Bytes { get; set; }

        public long Packets { get; set; }

        /// <summary>
        /// SNMP index of the interface the flow entered the exporter by.
        /// </summary>
        public ushort InputIndex { get; set; }

        /// <summary>
        /// SNMP index of the interface the flow left the exporter by.
        /// </summary>
        public ushort OutputIndex { get; set; }
    }
}
