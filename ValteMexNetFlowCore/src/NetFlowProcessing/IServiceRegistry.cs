using ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS;

namespace ValteMex.NetFlow.Core.NetFlowProcessing
{
    /// <summary>
    /// Port-to-application names that can be edited and saved.
    /// </summary>
    public interface IServiceRegistry
    {
        ServicePortsTable Data { get; }

        /// <summary>
        /// Saves the names and accepts the table's changes.
        /// </summary>
        void Save();
    }
}
