/*
 * Defaults for the network browser: two pings per node, TTL 32, two query attempts, plus delay and
 * timeout values.
 */
namespace CredentialSetManager.Helpers
{
    internal static class IPNetworkBrowserDefaultSettings
    {
        public const int DelayBetweenPings = 50;

        public const int PingsTransmittedPerNode = 2;
        public const int PingTimeout = 1500;
        public const int PacketTimeToLive = 32;
        public const int PacketTimeout = 600;
        public const int QueryAttempts = 2;
    }
}
