/*
 * Fixed integer codes for SNMPv3 privacy: none, DES or AES.
 */
namespace CredentialSetManager.Helpers
{
    internal enum PrivacyTypes
    {
        NoAuthentication = 0,
        DES = 1,
        AES = 2,
    };
}
