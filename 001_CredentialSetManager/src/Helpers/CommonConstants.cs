/*
 * Shared sentinel values, where -1 marks an undefined value and 0 is a plain zero.
 */
namespace CredentialSetManager.Helpers
{
    internal static class CommonConstants
    {
        public const int Undefined = -1;
        public const int Zero = 0;
    }
}
