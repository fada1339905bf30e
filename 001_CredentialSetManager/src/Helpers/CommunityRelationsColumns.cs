/*
 * Column names of the table linking device IP keys to community string keys.
 */
namespace CredentialSetManager.Helpers
{
    internal static class CommunityRelationsColumns
    {
        public const string ID = "ID";
        public const string IPKey = "IPKey";
        public const string CommunityKey = "CommunityKey";
    }
}
