/*
 * Holds one SNMPv3 credential set in memory: its name, user and context, and for both
 * authentication and privacy a password, an enum type and a key.
 */
namespace CredentialSetManager.Helpers
{
    internal struct SNMP3PrivateData
    {
        public string CredentialsSetName;
        public string UserName;
        public string ContextName;
        public string AuthenticationPassword;
        public AuthenticationTypes AuthenticationType;
        public string AuthenticationKey;
        public string PrivacyPassword;
        public PrivacyTypes PrivacyType;
        public string PrivacyKey;
    }
}
