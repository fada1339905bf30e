/*
 * Column names of the table holding credential set names by ID.
 */
namespace CredentialSetManager.Helpers
{
    internal static class CredentialsSetNameColumns
    {
        public const string ID = "ID";
        public const string CredentialSetName = "CredentialSetName";
    }
}
