/*
 * SNMP object identifiers for system and interface data, mostly from the standard MIB-II and
 * interface MIB.
 */
namespace CredentialSetManager.Helpers
{
    internal static class OIDConstant
    {
        public const string OID_ifNumber = "1.3.6.1.2.1.2.1.0";
        public const string OID_portIfIndex = "1.3.6.1.4.1.9.5.1.4.1.1.11.";
        /// <summary>
        /// A constant ending in a dot is a column prefix, so appending an interface index such as 3
        /// gives 1.3.6.1.2.1.2.2.1.2.3; one ending in .0 is a scalar.
        /// </summary>
        public const string OID_ifDescr = "1.3.6.1.2.1.2.2.1.2.";
        public const string OID_ifAlias = "1.3.6.1.2.1.31.1.1.1.18.";
        public const string OID_ifOperStatus = "1.3.6.1.2.1.2.2.1.8.";
        public const string OID_sysObjectID = "1.3.6.1.2.1.1.2.0";
        public const string OID_sysName = "1.3.6.1.2.1.1.5.0";
        public const string OID_ifSpeed = "1.3.6.1.2.1.2.2.1.5.";
        public const string Windows_OID = "1.3.6.1.4.1.311.";
        /// <summary>
        /// ifHighSpeed reports Mbit/s while ifSpeed reports bit/s in a 32-bit gauge, and the HC
        /// octet counters are 64-bit.
        /// </summary>
        public const string OID_ifHighSpeed = "1.3.6.1.2.1.31.1.1.1.15.";
        public const string OID_ifHCInOctets = "1.3.6.1.2.1.31.1.1.1.6.";
        public const string OID_ifHCOutOctets = "1.3.6.1.2.1.31.1.1.1.10.";
    }
}
