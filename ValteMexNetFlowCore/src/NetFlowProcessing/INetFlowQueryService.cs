using System;
using System.Data;

namespace ValteMex.NetFlow.Core.NetFlowProcessing
{
    /// <summary>
    /// Answers, for one interface and direction of a capture, the top items of a category.
    /// </summary>
    public interface INetFlowQueryService
    {
        int InterfaceIndex { get; set; }

        TrafficDirection TrafficDirection { get; set; }

        /// <summary>
        /// Finds the top items of the category among the flows from start (included) to end
        /// (excluded), narrowed by value when it is not null: a port for Applications (its
        /// endpoints), an address for Endpoints (its peers) and Conversations (those it takes part
        /// in), a DNS name for Domains (its endpoints), a protocol number for Protocols (its
        /// applications). The grid has one row per item, largest first, with the item's columns
        /// and its total bytes in Traffic. The chart has a Time column (the start of each slot of
        /// the window) and one column per item, in the same order, named by the item's key, holding
        /// the item's bytes per second in that slot.
        /// </summary>
        void GetData(NetFlowDataCategory category, object value, int limit, DateTime start, DateTime end,
                     out DataTable chartData, out DataTable gridData);
    }
}
