using System;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// What a traffic window shows: the data store and interface, the time window of its queries,
    /// and what drives its refreshes and controls once it is handed the window.
    /// </summary>
    public interface INetFlowViewStrategy : IDisposable
    {
        INetFlowDataStore NetFlowDataStore { get; }

        int InterfaceIndex { get; }

        DateTime StartTime { get; }

        DateTime EndTime { get; }

        INetFlowView NetFlowView { set; }
    }
}
