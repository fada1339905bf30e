/*
 * Receives NetFlow v5 exports on a UDP port on a background thread and routes them by sender
 * address. Start binds the socket and starts the thread, which loops on Receive and Parse, then
 * hands the flows to the sender's collector. The collector is created on the first valid datagram
 * from that address, and its first flows are processed before CollectorDetected is raised. Stop
 * and a socket failure both clear _client, and the thread checks _client to tell a deliberate
 * close from a fault.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ValteMex.Logging;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// Listens for NetFlow version 5 datagrams on a UDP port and hands each exporter's flows to its
    /// collector. Its events are raised on the receiving thread.
    /// </summary>
    public class ReceiverService
    {
        /// <summary>
        /// NetFlow v5 sizes: a 24-byte header followed by 48-byte flow records.
        /// </summary>
        private const int HeaderLength = 24;
        private const int RecordLength = 48;

        private static readonly Log _log = new Log();
        /// <summary>
        /// Holds one collector per exporter address. Entries are never removed and are kept across
        /// Stop and Start.
        /// </summary>
        private readonly Dictionary<IPAddress, NetFlowCollector> _collectors = new Dictionary<IPAddress, NetFlowCollector>();
        private UdpClient _client;

        public ReceiverService()
        {
            // Changing Port only takes effect at the next Start; a running receiver keeps its
            // bound port.
            Port = 2055;
        }

        /// <summary>
        /// Raised when the port cannot be opened or the socket fails while listening.
        /// </summary>
        public event EventHandler<ReceiverExceptionEventArgs> CriticalError;

        /// <summary>
        /// Raised the first time an exporter address is heard, after its first flows are known.
        /// </summary>
        public event EventHandler<NetFlowCollectorEventArgs> CollectorDetected;

        public int Port { get; set; }

        /// <summary>
        /// True from a successful bind until Stop or a receive failure clears _client.
        /// </summary>
        public bool Running
        {
            get { return _client != null; }
        }

        public void Start()
        {
            if (Running)
                return;
            // IPv4 only; exclusive use keeps other sockets from sharing the port.
            UdpClient client = new UdpClient(AddressFamily.InterNetwork) { ExclusiveAddressUse = true };
            try
            {
                // Besides a socket error, a port outside 0 to 65535 makes IPEndPoint throw
                // ArgumentOutOfRangeException.
                client.Client.Bind(new IPEndPoint(IPAddress.Any, Port));
            }
            catch (Exception ex) when (ex is SocketException || ex is ArgumentOutOfRangeException)
            {
                client.Close();
                _log.ErrorFormat("NTA Core: Cannot listen on port {0}: {1}", Port, ex.Message);
                CriticalError?.Invoke(this, new ReceiverExceptionEventArgs(ex));
                return;
            }
            _client = client;
            // The thread gets its own socket as state, so that after a restart it can tell that it
            // is stale. As a background thread, it does not keep the process alive.
            new Thread(Receive) { IsBackground = true, Name = "NetFlow receiver" }.Start(client);
        }

        /// <summary>
        /// Closes the port without waiting for the receiving thread, whose event handlers may be
        /// waiting for the caller's thread.
        /// </summary>
        public void Stop()
        {
            // _client is cleared before Close, so the receive failure that Close causes finds
            // client != _client and raises no CriticalError.
            UdpClient client = _client;
            _client = null;
            if (client != null)
                client.Close();
        }

        private void Receive(object state)
        {
            UdpClient client = (UdpClient)state;
            while (true)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] datagram;
                try
                {
                    // Blocks until a datagram arrives and fills remote with the sender.
                    datagram = client.Receive(ref remote);
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
                {
                    // A failure on the current socket stops the service and reports it. A thread
                    // whose socket was closed by Stop, or replaced by a restart, just exits.
                    if (client == _client)
                    {
                        Stop();
                        CriticalError?.Invoke(this, new ReceiverExceptionEventArgs(ex));
                    }
                    return;
                }

                DateTime received = DateTime.Now;
                // Datagrams that are not valid v5 exports are dropped without notice.
                IList<NetFlowRecord> flows = Parse(datagram, received);
                if (flows == null)
                    continue;

                NetFlowCollector collector;
                bool detected = false;
                lock (_collectors)
                {
                    if (!_collectors.TryGetValue(remote.Address, out collector))
                    {
                        collector = new NetFlowCollector(remote.Address);
                        _collectors.Add(remote.Address, collector);
                        detected = true;
                    }
                }
                // Flows are processed before CollectorDetected, so handlers already see the new
                // collector's interfaces.
                collector.Process(flows, received);
                if (detected)
                    CollectorDetected?.Invoke(this, new NetFlowCollectorEventArgs(collector));
            }
        }

        /// <summary>
        /// Reads a version 5 export; returns null for anything else. Flow times are placed on this
        /// machine's clock by their distance from the exporter's uptime in the header.
        /// </summary>
        private static IList<NetFlowRecord> Parse(byte[] data, DateTime received)
        {
            // Fields are big-endian; the version sits in the first two bytes and the record count
            // at offset 2.
            if (data.Length < HeaderLength || ReadUInt16(data, 0) != 5)
                return null;
            int count = ReadUInt16(data, 2);
            // For example, a count of 30 needs 24 + 30 * 48 = 1464 bytes. Bytes past the last
            // record are ignored, and even a count of 65535 cannot overflow int.
            if (data.Length < HeaderLength + count * RecordLength)
                return null;

            // Header offset 4 is the exporter's uptime in milliseconds; record offset 28 is the
            // uptime at the flow's last packet.
            uint uptime = ReadUInt32(data, 4);
            List<NetFlowRecord> flows = new List<NetFlowRecord>(count);
            for (int i = 0; i < count; i++)
            {
                int offset = HeaderLength + i * RecordLength;
                // The subtraction is done in uint, so it survives the uptime counter wrapping. For
                // example, an uptime of 1000 and a last-packet time of 400 give an age of 600, so
                // Time is 600 ms before receipt. A last-packet time above the uptime without a
                // wrap gives a negative age, which puts Time after receipt.
                int age = unchecked((int)(uptime - ReadUInt32(data, offset + 28)));
                flows.Add(new NetFlowRecord
                {
                    SourceAddress = new IPAddress(new[] { data[offset], data[offset + 1], data[offset + 2], data[offset + 3] }),
                    DestAddress = new IPAddress(new[] { data[offset + 4], data[offset + 5], data[offset + 6], data[offset + 7] }),
                    InputIndex = ReadUInt16(data, offset + 12),
                    OutputIndex = ReadUInt16(data, offset + 14),
                    Packets = ReadUInt32(data, offset + 16),
                    Bytes = ReadUInt32(data, offset + 20),
                    Time = received.AddMilliseconds(-age),
                    SourcePort = ReadUInt16(data, offset + 32),
                    DestPort = ReadUInt16(data, offset + 34),
                    Protocol = data[offset + 38]
                });
            }
            return flows;
        }

        private static ushort ReadUInt16(byte[] data, int offset)
        {
            // Big-endian: bytes 0x01 0x02 give 258.
            return (ushort)(data[offset] << 8 | data[offset + 1]);
        }

        private static uint ReadUInt32(byte[] data, int offset)
        {
            return (uint)(data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3]);
        }
    }
}
