/*
 * Database table names, where the two SNMPv3 entries map to CredentialsSet and CredentialsSetName,
 * whose columns are listed in CredentialsSetColumns and CredentialsSetNameColumns.
 */
namespace CredentialSetManager.Helpers
{
    internal static class TablesName
    {
        public const string CommunityStrings = @"CommunityStrings";
        public const string SNMP3CredentialsPrivateData = @"CredentialsSet";
        public const string SNMP3CredentialsRelations = @"SNMP3Relations";
        public const string Devices = @"Devices";
        public const string SNMP3CredentialsNames = @"CredentialsSetName";
        public const string CommunityRelations = @"CommunityRelations";
    }
}
