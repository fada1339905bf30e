/*
 * Text names of the algorithms, spelled the same as the member names of AuthenticationTypes and
 * PrivacyTypes.
 */
namespace CredentialSetManager.Helpers
{
    internal static class PrivateAuthenticationTypes
    {
        public const string NoAuthentication = "NoAuthentication";
        public const string SHA1 = "SHA1";
        public const string MD5 = "MD5";
        public const string AES = "AES";
        public const string DES = "DES";
    }
}
