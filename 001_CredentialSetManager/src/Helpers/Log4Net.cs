namespace CredentialSetManager.Helpers
{
    /// <summary>
    /// Path of the logger configuration XML file, resolved against the current working directory.
    /// </summary>
    internal static class Log4Net
    {
        public const string LoggerFileName = @".\log.config.xml";
    }
}
