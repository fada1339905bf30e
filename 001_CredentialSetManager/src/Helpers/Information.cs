namespace CredentialSetManager.Helpers
{
    /// <summary>
    /// A fixed password string shared across the program.
    /// </summary>
    internal static class Information
    {
        public const string FictivePassword = @"FICTIVE12345";
    }
}
