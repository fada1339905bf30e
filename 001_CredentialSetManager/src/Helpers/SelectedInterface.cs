namespace CredentialSetManager.Helpers
{
    /// <summary>
    /// What the bandwidth gauge learns about the device of the chosen interface.
    /// </summary>
    internal struct SelectedInterface
    {
        public int PollInterval;
        public string SysName;
    }
}
