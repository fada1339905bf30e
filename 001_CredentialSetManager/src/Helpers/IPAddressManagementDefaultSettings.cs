/*
 * Defaults for address management: two pings per address, a delay of 45, a ping timeout of 2500,
 * and web autopublish off with a 30-minute interval.
 */
namespace CredentialSetManager.Helpers
{
    internal static class IPAddressManagementDefaultSettings
    {
        public const int NumberOfPingsPerAddress = 2;
        public const int DelayBetweenPings = 45;
        public const int PingTimeout = 2500;
        public const bool EnableAutopublishToTheWeb = false;
        public const int AutoPublishEveryNMinutes = 30;
        public const bool PublishAllIpAddresses = true;
    }
}
