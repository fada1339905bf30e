/*
 * A license key string and TestOID, which equals OIDConstant.OID_sysObjectID, 1.3.6.1.2.1.1.2.0.
 */
namespace CredentialSetManager.Helpers
{
    internal static class SNMP3Credentials
    {
        public const string SNMPObjectLicenseKeyForSNMP3Control = "{00000000-0000-0000-0000-000000000000}";
        public const string TestOID = "1.3.6.1.2.1.1.2.0";
    }
}
