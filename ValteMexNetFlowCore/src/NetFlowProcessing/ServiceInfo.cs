namespace ValteMex.NetFlow.Core.NetFlowProcessing
{
    /// <summary>
    /// An application: a port of a protocol, with its service name.
    /// </summary>
    public class ServiceInfo
    {
        public ServiceInfo(int port, Protocol protocol, string serviceName)
        {
            Port = port;
            Protocol = protocol;
            ServiceName = serviceName;
        }

        public int Port { get; private set; }

        public Protocol Protocol { get; private set; }

        public string ServiceName { get; set; }
    }
}
