/*
 * Column names of the table storing community strings, keyed by ID.
 */
namespace CredentialSetManager.Helpers
{
    internal static class CommunityStringsColumns
    {
        public const string ID = "ID";
        public const string CommunityString = "CommunityString";
    }
}
