/*
 * Stores captured flows in an Access database over one OleDb connection, which is opened in the
 * constructor. Every database call goes through Fill or ExecuteEach under _lock, so the capture
 * thread, the DALs, the query services and the thread-pool DNS callbacks take turns on that
 * connection. AddFlows writes a batch in one transaction, then queues each address seen for the
 * first time for a reverse lookup. The resulting name goes into the Hosts table, which the query
 * service joins for domains. After Dispose, the Connection property throws
 * ObjectDisposedException, and pending lookups skip their writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ValteMex.Logging;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlow.Processing;

namespace ValteMex.NetFlow.Core.Access
{
    /// <summary>
    /// A capture file in Access format (netflow.mdb). Flows are written by the capture thread and
    /// read by the queries, one at a time over one connection.
    /// </summary>
    public class AccessNetFlowDataStore : INetFlowDataStore
    {
        /// <summary>
        /// OleDb binds "?" by position, so the ten values passed for each flow must follow this
        /// column order.
        /// </summary>
        private const string InsertFlow = "INSERT INTO Flows (FlowTime, InterfaceIndex, Direction, SourceAddress, DestAddress, " +
                                          "SourcePort, DestPort, Protocol, Bytes, Packets) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

        private static readonly Log _log = new Log();
        private readonly object _lock = new object();
        /// <summary>
        /// Addresses already queued for lookup by this instance; it is never cleared. It has its
        /// own lock, separate from _lock, so capture never waits on the database to test it.
        /// </summary>
        private readonly HashSet<string> _hosts = new HashSet<string>();
        private OleDbConnection _connection;

        public AccessNetFlowDataStore(string file)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
            builder["Data Source"] = file;
            _connection = new OleDbConnection(builder.ConnectionString);
            _connection.Open();
            ServicePortsDAL = new AccessServicePortsDAL(this);
            IPAddressGroupDAL = new AccessIPAddressGroupDAL(this);
        }

        public IServicePortsDAL ServicePortsDAL { get; private set; }

        public IIPAddressGroupDAL IPAddressGroupDAL { get; private set; }

        /// <summary>
        /// Also looks up, off this thread, the DNS name of each address not seen before.
        /// </summary>
        public void AddFlows(int interfaceIndex, TrafficDirection direction, IList<NetFlowRecord> flows)
        {
            // An empty batch opens no transaction and queues no lookups.
            if (flows.Count == 0)
                return;
            // FlowTime is stored as DateTime ticks, direction and protocol as ints, and addresses
            // as text. The Select is lazy and is enumerated inside ExecuteEach while the lock is
            // held.
            ExecuteEach(InsertFlow, flows.Select(flow => new object[]
            {
                flow.Time.Ticks, interfaceIndex, (int)direction, flow.SourceAddress.ToString(), flow.DestAddress.ToString(),
                flow.SourcePort, flow.DestPort, (int)flow.Protocol, flow.Bytes, flow.Packets
            }));

            foreach (NetFlowRecord flow in flows)
            {
                foreach (IPAddress address in new[] { flow.SourceAddress, flow.DestAddress })
                {
                    bool added;
                    // HashSet.Add returns false for a duplicate, so each distinct address is
                    // queued once across all calls. The DNS lookup itself runs outside any lock.
                    lock (_hosts)
                        added = _hosts.Add(address.ToString());
                    if (added)
                        ThreadPool.QueueUserWorkItem(AddHost, address);
                }
            }
        }

        public IList<int> GetInterfaceIndexes()
        {
            DataTable table = Fill(new DataTable(), "SELECT DISTINCT InterfaceIndex FROM Flows ORDER BY InterfaceIndex");
            return table.Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row[0])).ToList();
        }

        public bool GetTimeRange(out DateTime first, out DateTime last)
        {
            // An aggregate over an empty table still returns one row, with nulls. A DBNull minimum
            // therefore means no flows, and both outputs become DateTime.MinValue.
            DataTable table = Fill(new DataTable(), "SELECT MIN(FlowTime), MAX(FlowTime) FROM Flows");
            DataRow row = table.Rows[0];
            bool any = !(row[0] is DBNull);
            first = any ? new DateTime(Convert.ToInt64(row[0])) : DateTime.MinValue;
            last = any ? new DateTime(Convert.ToInt64(row[1])) : DateTime.MinValue;
            return any;
        }

        public INetFlowQueryService GetQueryService()
        {
            return new AccessNetFlowQueryService(this);
        }

        public void Dispose()
        {
            // Repeated calls are harmless because the field is nulled.
            lock (_lock)
            {
                if (_connection != null)
                    _connection.Dispose();
                _connection = null;
            }
        }

        internal DataTable Fill(DataTable table, string sql, params object[] values)
        {
            lock (_lock)
            {
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(sql, Connection))
                {
                    AddParameters((OleDbCommand)adapter.SelectCommand, values);
                    adapter.Fill(table);
                }
            }
            return table;
        }

        internal void Execute(string sql, params object[] values)
        {
            // Single statements also run inside their own transaction.
            ExecuteEach(sql, new[] { values });
        }

        /// <summary>
        /// Runs the statement once for each set of values, in one transaction.
        /// </summary>
        internal void ExecuteEach(string sql, IEnumerable<object[]> rows)
        {
            lock (_lock)
            {
                // Any failure rolls back the whole batch and rethrows, so a batch is stored
                // entirely or not at all.
                OleDbTransaction transaction = Connection.BeginTransaction();
                try
                {
                    using (OleDbCommand command = new OleDbCommand(sql, _connection))
                    {
                        command.Transaction = transaction;
                        foreach (object[] values in rows)
                        {
                            // The one command is reused for every value set, so the previous
                            // parameters must be cleared first.
                            command.Parameters.Clear();
                            AddParameters(command, values);
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        private OleDbConnection Connection
        {
            get
            {
                if (_connection == null)
                    throw new ObjectDisposedException(GetType().Name);
                return _connection;
            }
        }

        private static void AddParameters(OleDbCommand command, object[] values)
        {
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
        }

        private void AddHost(object state)
        {
            string address = state.ToString();
            try
            {
                string name;
                try
                {
                    // When the reverse lookup fails with a SocketException, the address text is
                    // stored as the name, so a Hosts row is still written.
                    name = Dns.GetHostEntry((IPAddress)state).HostName;
                }
                catch (SocketException)
                {
                    name = address;
                }
                // The null check under the lock skips the write after Dispose instead of throwing.
                // Execute takes _lock again, which works because Monitor locks are re-entrant.
                lock (_lock)
                {
                    if (_connection != null)
                        Execute("INSERT INTO Hosts (Address, HostName) VALUES (?, ?)", address, name);
                }
            }
            catch (Exception ex)
            {
                // Catches everything because an exception escaping a thread-pool callback would
                // end the process.
                _log.Error("NTA Core: Error storing the name of " + address, ex);
            }
        }
    }
}
