using System.Collections.Generic;
using SNMPV7Lib;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    /// <summary>
    /// Blocking SNMP queries of one device through SNMPV7Lib.
    /// </summary>
    internal static class SnmpSession
    {
        /// <summary>
        /// The values of the OIDs, in their order, or null when the device gives no answer.
        /// </summary>
        public static string[] Get(string ipAddress, ISNMPCredentials credentials, params string[] oids)
        {
            var request = Query(ipAddress, credentials, SWQueryTypeEnum.swGetQueryType, oids);
            if (request.ErrorNumber != 0)
                return null;
            var values = new string[request.OIDs.Count];
            for (int i = 0; i < values.Length; i++)
                values[i] = request.OIDs[i].Value;
            return values;
        }

        /// <summary>
        /// The rows of a table column: the last number of each OID, with its value.
        /// </summary>
        public static IEnumerable<KeyValuePair<int, string>> Walk(string ipAddress, ISNMPCredentials credentials, string column)
        {
            string next = column;
            while (true)
            {
                var request = Query(ipAddress, credentials, SWQueryTypeEnum.swGetBulkQueryType, next);
                if (request.ErrorNumber != 0)
                    yield break;
                for (int i = 0; i < request.OIDs.Count; i++)
                {
                    OID oid = request.OIDs[i];
                    if (!oid.OID.StartsWith(column + ".") || oid.ValueType == _VAL_TYPES.VAL_END_OF_MIB)
                        yield break;
                    next = oid.OID;
                    yield return new KeyValuePair<int, string>(int.Parse(next.Substring(next.LastIndexOf('.') + 1)), oid.Value);
                }
            }
        }

        private static SNMPRequest Query(string ipAddress, ISNMPCredentials credentials, SWQueryTypeEnum type, params string[] oids)
        {
            var request = new SNMPRequestClass { IPAddress = ipAddress, QueryType = type, MaxReps = 20 };
            credentials.Apply(request);
            foreach (string oid in oids)
                request.OIDs.Add(oid, string.Empty, _VAL_TYPES.VAL_NULL);
            new SNMPClass().Query(request, false);
            return request;
        }
    }
}
