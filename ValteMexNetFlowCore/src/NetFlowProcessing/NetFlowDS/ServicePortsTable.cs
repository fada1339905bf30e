/*
 * Keeps service names in a typed DataTable keyed on port and protocol. ServicePortsInfo rows are
 * created by the overridden NewRowFromBuilder and read their columns through typed properties.
 * FindByPortProtocol uses the primary key to look rows up. Enumeration yields typed rows and skips
 * deleted ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS
{
    /// <summary>
    /// Port-to-application names, unique on port and protocol: adding a pair that is already there
    /// throws ConstraintException.
    /// </summary>
    public class ServicePortsTable : DataTable, IEnumerable<ServicePortsInfo>
    {
        public ServicePortsTable() : base("ServicePorts")
        {
            DataColumn port = Columns.Add("Port", typeof(int));
            DataColumn protocol = Columns.Add("Protocol", typeof(int));
            Columns.Add("ServiceName", typeof(string));
            // The composite key makes Rows.Find work and makes duplicate pairs throw.
            PrimaryKey = new[] { port, protocol };
        }

        public ServicePortsInfo NewServicePortsInfo()
        {
            // The cast holds because NewRowFromBuilder always builds a ServicePortsInfo.
            return (ServicePortsInfo)NewRow();
        }

        public void AddServicePortsInfo(ServicePortsInfo row)
        {
            // The row must come from this table; a row that belongs to another table makes
            // Rows.Add throw.
            Rows.Add(row);
        }

        public ServicePortsInfo AddServicePortsInfo(int port, int protocol, string serviceName)
        {
            ServicePortsInfo row = NewServicePortsInfo();
            row.Port = port;
            row.Protocol = protocol;
            row.ServiceName = serviceName;
            Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Returns null when the pair has no name.
        /// </summary>
        public ServicePortsInfo FindByPortProtocol(int port, int protocol)
        {
            // Key values go in key order, port then protocol.
            return (ServicePortsInfo)Rows.Find(new object[] { port, protocol });
        }

        public IEnumerator<ServicePortsInfo> GetEnumerator()
        {
            foreach (DataRow row in Rows)
            {
                // Reading the fields of a deleted row throws, so deleted rows are skipped.
                if (row.RowState != DataRowState.Deleted)
                    yield return (ServicePortsInfo)row;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected override DataTable CreateInstance()
        {
            // DataTable.Clone and Copy create their table through this override, so copies stay
            // ServicePortsTable.
            return new ServicePortsTable();
        }

        protected override Type GetRowType()
        {
            return typeof(ServicePortsInfo);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new ServicePortsInfo(builder);
        }
    }

    public class ServicePortsInfo : DataRow
    {
        internal ServicePortsInfo(DataRowBuilder builder) : base(builder)
        {
        }

        public int Port
        {
            get { return (int)this["Port"]; }
            set { this["Port"] = value; }
        }

        public int Protocol
        {
            get { return (int)this["Protocol"]; }
            set { this["Protocol"] = value; }
        }

        public string ServiceName
        {
            // A row whose name was never set holds DBNull, and this cast throws
            // InvalidCastException on it.
            get { return (string)this["ServiceName"]; }
            set { this["ServiceName"] = value; }
        }
    }
}
