namespace CredentialSetManager.Helpers
{
    /// <summary>
    /// Contains community strings to trivially check SNMP versions 1 and 2 on a target host
    /// </summary>
    internal static class TrivialCommunityStrings
    {
        /// <summary>
        /// The values are compared as exact texts, so case matters.
        /// </summary>
        public const string Public = "public";
        public const string Private = "private";
    }
}
