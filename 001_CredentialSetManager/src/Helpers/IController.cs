/*
 * Contract for returning SNMP credentials as an array of strings.
 */
namespace CredentialSetManager.Helpers
{
    internal interface IController
    {
        string[] ShowSNMPCredentials();
    }
}
