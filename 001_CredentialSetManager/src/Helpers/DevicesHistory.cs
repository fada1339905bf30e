/*
 * Names used in the recently.xml file that records the last device, community and SNMPv3
 * credential set, with the path resolved against the current working directory.
 */
namespace CredentialSetManager.Helpers
{
    internal static class DevicesHistory
    {
        public const string StorageFile = @".\recently.xml";
        public const string RootElement = @"recently";
        public const string RootElementLastDevice = @"lastDevice";
        public const string RootElementLastCommunity = @"lastCommunity";
        public const string RootElementLastSNMP3CredentialSet = @"lastSNMP3CredentialSet";
        public const string RecentlyCredential = @"recentlyCredential";
        public const string Device = @"device";
        public const string SNMPVersion = @"snmpVersion";
        public const string LastCredential = @"lastCredential";
        /// <summary>
        /// String forms of the SNMP version numbers, matching the SNMPVersionType values 1, 2 and
        /// 3.
        /// </summary>
        public const string DefaultSNMP1 = @"1";
        public const string DefaultSNMP2 = @"2";
        public const string DefaultSNMP3 = @"3";
    }
}
