/*
 * Error code -1 for SNMPv3 operations, plus a parameterless completion event delegate.
 */
namespace CredentialSetManager.Helpers
{
    internal static class FunctionErrors
    {
        public const int SNMP3Error = -1;
    }

    public delegate void FinishedEventHandler();
}
