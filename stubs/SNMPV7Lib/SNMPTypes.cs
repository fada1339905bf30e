// Stand-in for the request, varbind, SNMPv3 session and enum types of SNMPV7Lib, a COM SNMP library
// that no registry serves. Only the members that the product calls; SNMPClass does the work.
using System.Collections.Generic;

namespace SNMPV7Lib
{
    public enum SWQueryTypeEnum
    {
        swGetQueryType,
        swGetNextQueryType,
        swGetBulkQueryType,
        swSetQueryType
    }

    public enum _VAL_TYPES
    {
        VAL_NULL,
        VAL_INTEGER,
        VAL_STRING,
        VAL_OID,
        VAL_IPADDRESS,
        VAL_COUNTER32,
        VAL_GAUGE32,
        VAL_TIMETICKS,
        VAL_OPAQUE,
        VAL_COUNTER64,
        VAL_NO_SUCH_OBJECT,
        VAL_NO_SUCH_INSTANCE,
        VAL_END_OF_MIB
    }

    public enum SWAuthEnum
    {
        swAuthNone,
        swAuthMD5,
        swAuthSHA
    }

    public enum SWPrivEnum
    {
        swPrivNone,
        swPrivDES,
        swPrivAES
    }

    /// <summary>One variable binding: dotted OID without leading dot, value as text ("" when none).</summary>
    public interface OID
    {
        string OID { get; }
        string Value { get; }
        _VAL_TYPES ValueType { get; }
    }

    internal class VarBind : OID
    {
        public VarBind(string oid, string value, _VAL_TYPES type)
        {
            OID = oid;
            Value = value ?? string.Empty;
            ValueType = type;
        }

        public string OID { get; private set; }
        public string Value { get; private set; }
        public _VAL_TYPES ValueType { get; private set; }
    }

    /// <summary>The variable bindings of a request or reply, 0-based.</summary>
    public class OIDs
    {
        internal List<OID> mItems = new List<OID>();

        public OID this[int index]
        {
            get { return mItems[index]; }
        }

        public int Count
        {
            get { return mItems.Count; }
        }

        public void Add(string oid, string value, _VAL_TYPES type)
        {
            mItems.Add(new VarBind(oid, value, type));
        }
    }

    /// <summary>SNMPv3 user, context, authentication and privacy of a request.</summary>
    public class V3SessionHandle
    {
        public string Username;
        public string ContextName;
        public string AuthPassword;
        public string AuthKey;
        public SWAuthEnum AuthType;
        public string PrivacyPassword;
        public string PrivacyKey;
        public SWPrivEnum PrivacyType;
    }

    public class V3SessionHandleClass : V3SessionHandle
    {
    }

    /// <summary>Callback object of the COM library; the product always passes null.</summary>
    public class SNMPReplyClass
    {
    }

    /// <summary>A request; SNMPClass.Query fills the reply into the same object.</summary>
    public class SNMPRequest
    {
        public bool Multithreaded;
        public string NodeID;
        public string Community;
        public string IPAddress;
        public OIDs OIDs = new OIDs();
        public SWQueryTypeEnum QueryType;
        public int MaxReps = 10;
        public int NonRepeaters;
        public SNMPReplyClass CallbackObject;
        /// <summary>1, 2 (v2c) or 3.</summary>
        public short SNMPVersion = 1;
        public V3SessionHandle SessionHandle;
        /// <summary>0, 31000 + the agent's error-status, or another number when no valid reply came.</summary>
        public int ErrorNumber;
        public string ErrorDescription = string.Empty;
    }

    public class SNMPRequestClass : SNMPRequest
    {
    }
}
