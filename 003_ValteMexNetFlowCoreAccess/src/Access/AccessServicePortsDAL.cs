/*
 * Reads and writes the ServicePorts table through a shared store. GetServices fills a typed table
 * with every row, and AddServices inserts each given row with a parameterized query. SaveServices
 * replaces the whole table by deleting all rows and then inserting the given ones.
 */
using System.Linq;
using ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS;

namespace ValteMex.NetFlow.Core.Access
{
    internal class AccessServicePortsDAL : IServicePortsDAL
    {
        private const string InsertService = "INSERT INTO ServicePorts (Port, Protocol, ServiceName) VALUES (?, ?, ?)";

        private readonly AccessNetFlowDataStore _store;

        public AccessServicePortsDAL(AccessNetFlowDataStore store)
        {
            _store = store;
        }

        public ServicePortsTable GetServices()
        {
            return (ServicePortsTable)_store.Fill(new ServicePortsTable(), "SELECT Port, Protocol, ServiceName FROM ServicePorts");
        }

        public void AddServices(ServicePortsTable services)
        {
            // Each row becomes one argument array in the order Port, Protocol, ServiceName,
            // matching the three ? placeholders of InsertService.
            _store.ExecuteEach(InsertService, services.Select(row => new object[] { row.Port, row.Protocol, row.ServiceName }));
        }

        public void SaveServices(ServicePortsTable services)
        {
            _store.Execute("DELETE FROM ServicePorts");
            AddServices(services);
        }
    }
}
