/*
 * Fixed integer codes for the SNMPv3 authentication choices: none, MD5 or SHA1.
 */
namespace CredentialSetManager.Helpers
{
    internal enum AuthenticationTypes
    {
        NoAuthentication = 0,
        MD5 = 1,
        SHA1 = 2,
    };
}
