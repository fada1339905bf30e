/*
 * Names of the four secret columns, the authentication and privacy passwords and keys, spelled
 * with Private as in CredentialsSetColumns.
 */
namespace CredentialSetManager.Helpers
{
    internal static class SNMP3CryptoColumn
    {
        public const string AuthenticationPassword = @"AuthenticationPassword";
        public const string AuthenticationKey = @"AuthenticationKey";
        public const string PrivatePassword = @"PrivatePassword";
        public const string PrivateKey = @"PrivateKey";
    }
}
