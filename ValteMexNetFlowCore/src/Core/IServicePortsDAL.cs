using ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS;

namespace ValteMex.NetFlow.Core
{
    public interface IServicePortsDAL
    {
        ServicePortsTable GetServices();

        /// <summary>
        /// Adds every row of the table that is not deleted.
        /// </summary>
        void AddServices(ServicePortsTable services);

        /// <summary>
        /// Replaces the stored names with the rows of the table that are not deleted.
        /// </summary>
        void SaveServices(ServicePortsTable services);
    }
}
