/*
 * Answers the top-N and time-chart queries for one interface and direction, which are set on the
 * properties before GetData is called. Each category picks a source (raw flows, a union listing
 * every flow once per endpoint, or that union joined to Hosts). It also picks an optional
 * drill-down filter for value, plus the key expressions to group by. One SQL shape then produces
 * both results: the grid holds the top groups by total bytes, and the chart holds the same groups
 * summed per time slot. The chart is pivoted into a Time column plus one bytes-per-second column
 * per grid row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlow.Core.Access
{
    /// <summary>
    /// The top items of a category, summed in SQL from the stored flows. An application is the
    /// lower port of a flow; each flow counts for both of its endpoints.
    /// </summary>
    internal class AccessNetFlowQueryService : INetFlowQueryService
    {
        /// <summary>
        /// Example: a flow from port 51000 to port 443 counts as application 443.
        /// </summary>
        private const string ApplicationPort = "CASE WHEN SourcePort < DestPort THEN SourcePort ELSE DestPort END";
        /// <summary>
        /// Each flow appears twice, with Endpoint and Peer swapped, so an address is credited with
        /// traffic in both roles.
        /// </summary>
        private const string Endpoints =
            "(SELECT FlowTime, InterfaceIndex, Direction, SourceAddress AS Endpoint, DestAddress AS Peer, SourcePort, DestPort, Protocol, Bytes FROM Flows" +
            " UNION ALL SELECT FlowTime, InterfaceIndex, Direction, DestAddress, SourceAddress, SourcePort, DestPort, Protocol, Bytes FROM Flows) AS F";
        private const string Domains = Endpoints + " INNER JOIN Hosts ON Hosts.Address = F.Endpoint";
        /// <summary>
        /// Holds two "?" placeholders that bind start ticks and slot length in order. This is why
        /// those two values appear twice in the chart's parameter list.
        /// </summary>
        private const string SlotNumber = "(FlowTime - ?) / ?";
        private const int ChartSlots = 60;

        private readonly AccessNetFlowDataStore _store;

        public AccessNetFlowQueryService(AccessNetFlowDataStore store)
        {
            _store = store;
        }

        public int InterfaceIndex { get; set; }

        public TrafficDirection TrafficDirection { get; set; }

        public void GetData(NetFlowDataCategory category, object value, int limit, DateTime start, DateTime end,
                            out DataTable chartData, out DataTable gridData)
        {
            string from = "Flows";
            string filter = string.Empty;
            // By default the drill-down value is bound as text; the numeric categories replace it
            // with an int.
            object[] filterValues = value == null ? new object[0] : new[] { value.ToString() };
            string[,] keys;
            switch (category)
            {
                case NetFlowDataCategory.Applications:
                    if (value == null)
                    {
                        keys = new[,] { { ApplicationPort, "Application" } };
                    }
                    else
                    {
                        // Drilling into an application lists the endpoints that used that port.
                        from = Endpoints;
                        filter = " AND " + ApplicationPort + " = ?";
                        filterValues = new object[] { Convert.ToInt32(value, CultureInfo.InvariantCulture) };
                        keys = new[,] { { "Endpoint", "Endpoint" } };
                    }
                    break;
                case NetFlowDataCategory.Endpoints:
                    from = Endpoints;
                    filter = value == null ? string.Empty : " AND Endpoint = ?";
                    // Drilling into an endpoint groups its peers but aliases them as Endpoint, so
                    // GetKey still reads the first column.
                    keys = new[,] { { value == null ? "Endpoint" : "Peer", "Endpoint" } };
                    break;
                case NetFlowDataCategory.Domains:
                    from = Domains;
                    filter = value == null ? string.Empty : " AND HostName = ?";
                    // Without a value, host names are ranked; with one, the endpoints resolved to
                    // that name are listed.
                    keys = value == null ? new[,] { { "HostName", "Domain" } } : new[,] { { "Endpoint", "Endpoint" } };
                    break;
                case NetFlowDataCategory.Protocols:
                    if (value == null)
                    {
                        keys = new[,] { { "Protocol", "Protocol" } };
                    }
                    else
                    {
                        filter = " AND Protocol = ?";
                        filterValues = new object[] { Convert.ToInt32(value, CultureInfo.InvariantCulture) };
                        // Application is the first key, so grid rows and chart columns are keyed
                        // by application within the chosen protocol.
                        keys = new[,] { { ApplicationPort, "Application" }, { "Protocol", "Protocol" } };
                    }
                    break;
                case NetFlowDataCategory.Conversations:
                    if (value != null)
                    {
                        // The value is bound twice because each "?" takes its own parameter.
                        filter = " AND (SourceAddress = ? OR DestAddress = ?)";
                        filterValues = new object[] { value.ToString(), value.ToString() };
                    }
                    keys = new[,]
                    {
                        { "SourceAddress", "SourceAddress" }, { "SourcePort", "SourcePort" },
                        { "DestAddress", "DestAddress" }, { "DestPort", "DestPort" }, { "Protocol", "Protocol" }
                    };
                    break;
                default:
                    throw new ArgumentOutOfRangeException("category");
            }

            // Column 0 of keys holds the SQL expression and column 1 holds its alias. GROUP BY
            // repeats the expressions rather than the aliases.
            string[] expressions = Enumerable.Range(0, keys.GetLength(0)).Select(i => keys[i, 0]).ToArray();
            string columns = string.Join(", ", Enumerable.Range(0, keys.GetLength(0)).Select(i => keys[i, 0] + " AS " + keys[i, 1]));
            string groups = string.Join(", ", expressions);
            string where = " WHERE InterfaceIndex = ? AND Direction = ? AND FlowTime >= ? AND FlowTime < ?" + filter;
            // The time and interface values come before the filter values, matching the order of
            // the placeholders in where.
            object[] whereValues = new object[] { InterfaceIndex, (int)TrafficDirection, start.Ticks, end.Ticks }.Concat(filterValues).ToArray();

            // Sorting on the group expressions after the byte total gives a fixed order among
            // ties. The limit binds to the final placeholder.
            gridData = _store.Fill(new DataTable("Grid"),
                "SELECT " + columns + ", SUM(Bytes) AS Traffic FROM " + from + where +
                " GROUP BY " + groups + " ORDER BY SUM(Bytes) DESC, " + groups + " LIMIT ?",
                whereValues.Concat(new object[] { limit }).ToArray());

            // Splits the range into at most 60 slots, rounding each up to whole seconds with a
            // minimum of one second. Example: one hour gives 60-second slots; 90 seconds gives
            // 2-second slots, so 45 rows.
            long slot = Math.Max(1, (end.Ticks - start.Ticks + ChartSlots * TimeSpan.TicksPerSecond - 1) / (ChartSlots * TimeSpan.TicksPerSecond)) * TimeSpan.TicksPerSecond;
            DataTable slots = _store.Fill(new DataTable(),
                "SELECT " + columns + ", " + SlotNumber + " AS Slot, SUM(Bytes) AS Traffic FROM " + from + where +
                " GROUP BY " + groups + ", " + SlotNumber,
                new object[] { start.Ticks, slot }.Concat(whereValues).Concat(new object[] { start.Ticks, slot }).ToArray());

            chartData = new DataTable("Chart") { CaseSensitive = true };
            chartData.Columns.Add("Time", typeof(DateTime));
            // Only the grid's top items get a chart column, in grid order.
            foreach (DataRow row in gridData.Rows)
                chartData.Columns.Add(GetKey(category, row), typeof(double));
            // Every slot gets a row pre-filled with zeros, so slots without traffic still plot.
            // Row i begins at start plus i slots.
            for (long time = start.Ticks; time < end.Ticks; time += slot)
            {
                DataRow row = chartData.NewRow();
                row[0] = new DateTime(time);
                for (int i = 1; i < chartData.Columns.Count; i++)
                    row[i] = 0.0;
                chartData.Rows.Add(row);
            }
            foreach (DataRow row in slots.Rows)
            {
                string key = GetKey(category, row);
                // Slot results for keys outside the top list are dropped. The slot number is used
                // as the row index. Bytes are turned into bytes per second; for example, 120000
                // bytes in a 60-second slot gives 2000.
                if (chartData.Columns.Contains(key))
                    chartData.Rows[Convert.ToInt32(row["Slot"])][key] = Convert.ToDouble(row["Traffic"]) * TimeSpan.TicksPerSecond / slot;
            }
        }

        /// <summary>
        /// Grid rows and slot rows must yield identical keys, because chart columns are matched by
        /// this text. Conversations combine all five key columns into one label.
        /// </summary>
        private static string GetKey(NetFlowDataCategory category, DataRow row)
        {
            if (category != NetFlowDataCategory.Conversations)
                return Convert.ToString(row[0], CultureInfo.InvariantCulture);
            Protocol protocol = (Protocol)Convert.ToByte(row["Protocol"]);
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1} - {2}:{3} {4}", row["SourceAddress"], row["SourcePort"],
                                 row["DestAddress"], row["DestPort"], protocol);
        }
    }
}
