/*
 * Trace route defaults: up to 32 hops, an ICMP timeout of 2500, an SNMP timeout of 1500 with two
 * retries, sound on, SNMP discovery on, and DNS cached for 14 days.
 */
namespace CredentialSetManager.Helpers
{
    internal static class TraceRouteDefaultSettings
    {
        public const int MaximumNumberOfHops = 32;
        public const int ICMPTimeout = 2500;
        public const int SNMPTimeout = 1500;
        public const int SNMPRetries = 2;
        public const bool PlaySoundDuringTrace = true;
        public const int CacheDNSInformationForNDays = 14;
        public const bool EnableSNMPDiscovery = true;
    }
}
