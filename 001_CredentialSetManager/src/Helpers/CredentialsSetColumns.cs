/*
 * Column names of the SNMPv3 credential set table, holding user, context, and authentication and
 * privacy passwords, types and keys.
 */
namespace CredentialSetManager.Helpers
{
    internal static class CredentialsSetColumns
    {
        public const string ID = "ID";
        public const string CSKey = "CSKey";
        public const string UserName = "UserName";
        public const string ContextName = "ContextName";
        public const string AuthenticationPassword = "AuthenticationPassword";
        public const string AuthenticationType = "AuthenticationType";
        public const string AuthenticationKey = "AuthenticationKey";
        /// <summary>
        /// The privacy constants map to columns spelled with Private, so stored names differ from
        /// these constant names.
        /// </summary>
        public const string PrivacyPassword = "PrivatePassword";
        public const string PrivacyType = "PrivateType";
        public const string PrivacyKey = "PrivateKey";
    }
}
