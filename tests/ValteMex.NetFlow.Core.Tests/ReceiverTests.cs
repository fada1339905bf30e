/*
 * Runs a real ReceiverService on a free UDP port and feeds it hand-built NetFlow v5 datagrams over
 * loopback. It checks that collectors are detected, that a capture stores flows into an Access
 * store copied from netflow.mdb, and that an error is reported when the port is taken. Each test
 * gets a fresh receiver, port and temp file, and Dispose stops the receiver and deletes the file.
 * The receiver handles datagrams asynchronously, so assertions poll through WaitFor instead of
 * checking straight after a send.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using Xunit;

namespace ValteMex.NetFlow.Core.Tests
{
    public class ReceiverTests : IDisposable
    {
        private readonly ReceiverService _receiver = new ReceiverService();
        private readonly List<NetFlowCollector> _detected = new List<NetFlowCollector>();
        private readonly string _file = Path.GetTempFileName();

        public ReceiverTests()
        {
            _receiver.Port = FreePort();
            // The handler locks the list, because collectors are added while the test thread is
            // polling it.
            _receiver.CollectorDetected += (s, e) => { lock (_detected) _detected.Add(e.Collector); };
        }

        public void Dispose()
        {
            _receiver.Stop();
            File.Delete(_file);
        }

        [Fact]
        public void DatagramsMakeACollectorWithItsInterfaces()
        {
            _receiver.Start();
            Send(Flow(3, 5, 100), Flow(5, 7, 100));
            Send(Flow(3, 9, 100));

            // Waits until interface 9, which only the second datagram carries, is known. Both
            // sends have then been processed before the single-collector and sorted-interface
            // checks run. Interface 4 was never sent, so looking it up gives null.
            NetFlowCollector collector = WaitFor(() => _detected.Count > 0 && _detected[0].HasInterface(9) ? _detected[0] : null);
            Assert.Single(_detected);
            Assert.Equal(IPAddress.Loopback, collector.Address);
            Assert.Equal(new[] { 3, 5, 7, 9 }, collector.GetInterfaces().Select(nic => (int)nic.SNMPIndex));
            Assert.Null(collector.GetInterface(4));
            Assert.InRange(collector.GetInterface(3).LastSeen, DateTime.Now.AddSeconds(-10), DateTime.Now);
        }

        [Fact]
        public void ACaptureStoresTheFlowsOfItsInterfaceOnly()
        {
            _receiver.Start();
            Send(Flow(3, 5, 1));
            NetFlowCollector collector = WaitFor(() => _detected.FirstOrDefault());
            var events = new List<string>();
            collector.CaptureStarted += (s, e) => events.Add("started " + e.Nic.SNMPIndex);
            collector.CaptureStopped += (s, e) => events.Add("stopped " + e.Nic.SNMPIndex);

            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "netflow.mdb"), _file, true);
            using (var store = new AccessNetFlowDataStore(_file))
            {
                collector.StartCapture(3, store);
                // Of these three flows, only 3→5 (in, 100 bytes) and 5→3 (out, 200 bytes) touch
                // interface 3. The 5→7 flow must not be stored, so the totals stay at 100 and 200.
                Send(Flow(3, 5, 100), Flow(5, 3, 200), Flow(5, 7, 400));
                Assert.Equal(100L, WaitFor(() => Total(store, TrafficDirection.In)));
                Assert.Equal(200L, WaitFor(() => Total(store, TrafficDirection.Out)));
                collector.StopCapture();
                // The 800-byte flow on interface 3 arrives after StopCapture, and a flow that
                // reveals interface 6 follows it. Once 6 is seen, the earlier datagram is taken as
                // handled, so an unchanged total of 100 shows that nothing was stored after the
                // stop.
                Send(Flow(3, 5, 800));
                Send(Flow(5, 6, 1));
                WaitFor(() => collector.HasInterface(6) ? "" : null);
                Assert.Equal(100L, Total(store, TrafficDirection.In));
                Assert.Equal(new[] { 3 }, store.GetInterfaceIndexes());
            }
            Assert.Equal(new[] { "started 3", "stopped 3" }, events);
        }

        [Fact]
        public void ABusyPortRaisesCriticalError()
        {
            // The port is bound here first, so Start cannot listen. It is expected to report
            // through CriticalError before it returns and to leave Running false.
            using (var busy = new UdpClient(new IPEndPoint(IPAddress.Any, _receiver.Port)))
            {
                string message = null;
                _receiver.CriticalError += (s, e) => message = e.Message;
                _receiver.Start();
                Assert.NotNull(message);
                Assert.False(_receiver.Running);
            }
        }

        /// <summary>
        /// Sums the Traffic column of the protocols grid for interface 3 over a two-hour window
        /// around now. An empty grid gives null, so WaitFor keeps polling until the flows have been
        /// stored.
        /// </summary>
        private static long? Total(INetFlowDataStore store, TrafficDirection direction)
        {
            INetFlowQueryService query = store.GetQueryService();
            query.InterfaceIndex = 3;
            query.TrafficDirection = direction;
            DataTable chart, grid;
            query.GetData(NetFlowDataCategory.Protocols, null, 10, DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1), out chart, out grid);
            return grid.Rows.Count == 0 ? (long?)null : grid.Rows.Cast<DataRow>().Sum(row => Convert.ToInt64(row["Traffic"]));
        }

        /// <summary>
        /// Tries the probe up to 100 times, 50 ms apart, which is about five seconds, and throws
        /// TimeoutException if it never returns a non-null value.
        /// </summary>
        private static T WaitFor<T>(Func<T> probe)
        {
            for (int i = 0; i < 100; i++)
            {
                T result = probe();
                if (result != null)
                    return result;
                Thread.Sleep(50);
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// Binding port 0 lets the operating system pick a free port, which is released again when
        /// the client is disposed.
        /// </summary>
        private static int FreePort()
        {
            using (var client = new UdpClient(0))
                return ((IPEndPoint)client.Client.LocalEndPoint).Port;
        }

        /// <summary>
        /// Builds one 48-byte NetFlow v5 flow record whose big-endian fields are written by Put.
        /// Input and output are the interface indexes, and bytes is the octet count that Total
        /// sums.
        /// </summary>
        private static byte[] Flow(ushort input, ushort output, uint bytes)
        {
            byte[] record = new byte[48];
            new byte[] { 10, 0, 0, 1, 10, 0, 0, 2 }.CopyTo(record, 0);
            Put(record, 12, input, 2);
            Put(record, 14, output, 2);
            Put(record, 16, 1, 4);
            Put(record, 20, bytes, 4);
            Put(record, 24, 1000, 4);
            Put(record, 28, 2000, 4);
            Put(record, 32, 40000, 2);
            Put(record, 34, 80, 2);
            record[38] = 6;
            return record;
        }

        /// <summary>
        /// Puts a 24-byte v5 header carrying the version and the record count in front of the
        /// records, and sends the whole thing as one datagram to the receiver's loopback port.
        /// </summary>
        private void Send(params byte[][] records)
        {
            byte[] header = new byte[24];
            Put(header, 0, 5, 2);
            Put(header, 2, (uint)records.Length, 2);
            Put(header, 4, 3000, 4);
            byte[] datagram = header.Concat(records.SelectMany(r => r)).ToArray();
            using (var client = new UdpClient())
                client.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, _receiver.Port));
        }

        /// <summary>
        /// Writes the value big-endian across length bytes, filling the last byte first and
        /// shifting right by 8 each step. For example, 3000 over 4 bytes gives 00 00 0B B8; any
        /// bits beyond length bytes are dropped.
        /// </summary>
        private static void Put(byte[] data, int offset, uint value, int length)
        {
            for (int i = length - 1; i >= 0; i--, value >>= 8)
                data[offset + i] = (byte)value;
        }
    }
}
