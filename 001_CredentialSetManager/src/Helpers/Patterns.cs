/*
 * A regex for four dot-separated groups of one to three digits, plus a dot pattern escaped so that
 * it matches a literal dot.
 */
namespace CredentialSetManager.Helpers
{
    internal static class Patterns
    {
        public const string IpAddressPattern = @"^[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}$";
        public const string IpOctetsSeparator = @"\.";
    }
}
