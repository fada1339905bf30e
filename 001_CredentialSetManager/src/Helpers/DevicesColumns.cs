/*
 * Column names of the device table: ID, IP address and device name.
 */
namespace CredentialSetManager.Helpers
{
    internal static class DevicesColumns
    {
        public const string ID = "ID";
        public const string IP = "IP";
        public const string DeviceName = "DeviceName";
    }
}
