/*
 * Help titles and texts for two topics: entering a device and its credentials, and selecting a
 * port with its transmit and receive speeds.
 */
namespace CredentialSetManager.Helpers
{
    internal static class TextConstant
    {
        public const string HelpTitleDeviceCredentials = "Device and Credentials";
        public const string HelpTitleInterfacePort = "Interface/Port";
        public const string HelpTextDeviceCredentials = "Enter the device name or IP address and the credentials that should be used to access it.";
        public const string HelpTextInterfacePort = "Select the port and enter transmit and receive speeds.";
    }
}
