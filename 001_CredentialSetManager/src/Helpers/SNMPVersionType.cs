/*
 * SNMP versions numbered as themselves, with -1 for none, the same value as
 * CommonConstants.Undefined.
 */
namespace CredentialSetManager.Helpers
{
    internal enum SNMPVersionType
    {
        NoSNMP = -1,
        SNMP1 = 1,
        SNMP2 = 2,
        SNMP3 = 3
    };
}
