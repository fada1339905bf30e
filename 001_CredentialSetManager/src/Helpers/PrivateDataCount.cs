/*
 * Eight, the same as the number of SNMP3PrivateData fields other than CredentialsSetName.
 */
namespace CredentialSetManager.Helpers
{
    internal static class PrivateDataCount
    {
        public const int DataCount = 8;
    }
}
