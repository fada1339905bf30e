/*
 * Holds the DES key and initialization vector strings as constants.
 */
namespace CredentialSetManager.Helpers
{
    internal static class DESKeys
    {
        public const string key = "<DESKEY>";
        public const string vector = "<DES_IV>";
    }
}
