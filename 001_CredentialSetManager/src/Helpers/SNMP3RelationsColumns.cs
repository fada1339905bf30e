/*
 * Column names of the table linking device IP keys to SNMPv3 credential keys.
 */
namespace CredentialSetManager.Helpers
{
    internal static class SNMP3RelationsColumns
    {
        public const string ID = "ID";
        public const string IPKey = "IPKey";
        public const string SNMP3CredentialKey = "SNMP3CredentialKey";
    }
}
