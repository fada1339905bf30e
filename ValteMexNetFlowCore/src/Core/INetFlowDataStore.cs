using System;
using System.Collections.Generic;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// A capture file: the flows of the captured interface, the names of the endpoints and the
    /// capture's port-to-application names.
    /// </summary>
    public interface INetFlowDataStore : IDisposable
    {
        IServicePortsDAL ServicePortsDAL { get; }

        IIPAddressGroupDAL IPAddressGroupDAL { get; }

        /// <summary>
        /// Stores flows that crossed the interface in the given direction.
        /// </summary>
        void AddFlows(int interfaceIndex, TrafficDirection direction, IList<NetFlowRecord> flows);

        /// <summary>
        /// The SNMP indexes of the interfaces whose flows are stored, in ascending order.
        /// </summary>
        IList<int> GetInterfaceIndexes();

        /// <summary>
        /// The times of the first and last stored flow; false when none is stored.
        /// </summary>
        bool GetTimeRange(out DateTime first, out DateTime last);

        INetFlowQueryService GetQueryService();
    }
}
