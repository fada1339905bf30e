/*
 * Exercises AccessNetFlowDataStore on a fresh copy of netflow.mdb for each test. Flows are added
 * directly for chosen interfaces and directions, then read back per category through
 * GetQueryService over a ten-minute window that ends at a fixed time. The service-ports table is
 * also checked for its port/protocol uniqueness and its round trip through ServiceRegistry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS;
using Xunit;

namespace ValteMex.NetFlow.Core.Tests
{
    public class StoreTests : IDisposable
    {
        private static readonly DateTime End = new DateTime(2024, 1, 1, 12, 0, 0);
        private readonly string _file = Path.GetTempFileName();
        private readonly AccessNetFlowDataStore _store;

        public StoreTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "netflow.mdb"), _file, true);
            _store = new AccessNetFlowDataStore(_file);
        }

        public void Dispose()
        {
            _store.Dispose();
            File.Delete(_file);
        }

        [Fact]
        public void EachCategoryReturnsItsTopItemsPerDirectionAndWindow()
        {
            // The default queries count only interface 3, direction In, within the last ten
            // minutes. The 20-minute-old flow, the Out flow and interface 4's flow are there to be
            // excluded. With a top count of 2, port 80 totals 1000+500=1500 and port 53 totals
            // 300.
            Add(3, TrafficDirection.In, Flow(5, "127.0.0.1", 40000, "10.0.0.2", 80, 6, 1000),
                Flow(4, "10.0.0.3", 40001, "10.0.0.2", 80, 6, 500),
                Flow(3, "127.0.0.1", 5353, "10.0.0.4", 53, 17, 300),
                Flow(20, "10.0.0.9", 1000, "10.0.0.2", 22, 6, 9999));
            Add(3, TrafficDirection.Out, Flow(5, "10.0.0.2", 80, "127.0.0.1", 40000, 6, 7000));
            Add(4, TrafficDirection.In, Flow(5, "10.0.0.5", 80, "10.0.0.6", 40000, 6, 8888));

            Assert.Equal("80=1500 53=300", Query(NetFlowDataCategory.Applications, null));
            Assert.Equal("80=7000", Query(NetFlowDataCategory.Applications, null, TrafficDirection.Out));
            Assert.Equal("10.0.0.2=1500 127.0.0.1=1000", Query(NetFlowDataCategory.Applications, 80));
            Assert.Equal("10.0.0.2=1500 127.0.0.1=1300", Query(NetFlowDataCategory.Endpoints, null));
            Assert.Equal("10.0.0.2=1000 10.0.0.4=300", Query(NetFlowDataCategory.Endpoints, "127.0.0.1"));
            Assert.Equal("6=1500 17=300", Query(NetFlowDataCategory.Protocols, null));
            Assert.Equal("53=300", Query(NetFlowDataCategory.Protocols, (byte)17));
            Assert.Equal("127.0.0.1:40000 - 10.0.0.2:80 TCP=1000 10.0.0.3:40001 - 10.0.0.2:80 TCP=500",
                         Query(NetFlowDataCategory.Conversations, null));

            string localhost = Dns.GetHostEntry(IPAddress.Loopback).HostName;
            string domains = "10.0.0.2=1500 " + localhost + "=1300";
            for (int i = 0; i < 100 && Query(NetFlowDataCategory.Domains, null) != domains; i++)
                Thread.Sleep(50);
            Assert.Equal(domains, Query(NetFlowDataCategory.Domains, null));
            Assert.Equal("127.0.0.1=1300", Query(NetFlowDataCategory.Domains, localhost));
        }

        [Fact]
        public void ADuplicateServicePortIsRefused()
        {
            // Port 80 with protocol 6 is stored through the DAL. A registry loaded from the store
            // must then refuse a second 80/6 row with ConstraintException, yet accept and save the
            // same row with protocol 17. A new registry reads both rows back, and the ordinal sort
            // puts 80/17 before 80/6.
            using (ServicePortsTable table = new ServicePortsTable())
            {
                table.AddServicePortsInfo(80, 6, "http");
                _store.ServicePortsDAL.AddServices(table);
            }
            ServiceRegistry registry = new ServiceRegistry(_store);
            ServicePortsInfo row = registry.Data.NewServicePortsInfo();
            row.Port = 80;
            row.Protocol = 6;
            row.ServiceName = "web";
            Assert.Throws<ConstraintException>(() => registry.Data.AddServicePortsInfo(row));

            row.Protocol = 17;
            registry.Data.AddServicePortsInfo(row);
            registry.Save();
            Assert.Equal(new[] { "80/17 web", "80/6 http" },
                         new ServiceRegistry(_store).Data.Select(r => r.Port + "/" + r.Protocol + " " + r.ServiceName).OrderBy(s => s, StringComparer.Ordinal));
        }

        private void Add(int snmpIndex, TrafficDirection direction, params NetFlowRecord[] flows)
        {
            _store.AddFlows(snmpIndex, direction, flows);
        }

        /// <summary>
        /// Items with their totals, largest first, after checking that the chart holds the same
        /// items with the same totals over the ten-minute window.
        /// </summary>
        private string Query(NetFlowDataCategory category, object value, TrafficDirection direction = TrafficDirection.In)
        {
            INetFlowQueryService query = _store.GetQueryService();
            query.InterfaceIndex = 3;
            query.TrafficDirection = direction;
            DataTable chart, grid;
            query.GetData(category, value, 2, End.AddMinutes(-10), End, out chart, out grid);

            // Sixty rows over ten minutes means one chart row per ten seconds, so each cell is a
            // per-second figure. Summing a column and multiplying by 10 gives back the grid total,
            // which is compared to six decimal places.
            Assert.Equal(60, chart.Rows.Count);
            var items = new List<string>();
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                // Chart column 0 is not an item; grid row i pairs with chart column i+1, and that
                // column's name is the label used in the result.
                DataColumn column = chart.Columns[i + 1];
                long traffic = Convert.ToInt64(grid.Rows[i]["Traffic"]);
                Assert.Equal(traffic, chart.Rows.Cast<DataRow>().Sum(r => (double)r[column]) * 10, 6);
                items.Add(column.ColumnName + "=" + traffic);
            }
            return string.Join(" ", items);
        }

        /// <summary>
        /// Builds a one-packet flow timed minutesAgo before End, the fixed end of the query window.
        /// </summary>
        private static NetFlowRecord Flow(int minutesAgo, string source, int sourcePort, string dest, int destPort, byte protocol, long bytes)
        {
            return new NetFlowRecord
            {
                Time = End.AddMinutes(-minutesAgo), SourceAddress = IPAddress.Parse(source), SourcePort = sourcePort,
                DestAddress = IPAddress.Parse(dest), DestPort = destPort, Protocol = protocol, Bytes = bytes, Packets = 1
            };
        }
    }
}
