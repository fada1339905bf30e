/*
 * Polls on demand. UpdateMonitoringInfo signals an auto-reset event, and the background thread
 * wakes, copies the device list under its lock and polls each device that has credentials. Each
 * poll sends one SNMP get per device for all its interfaces. Samples of time and raw counters are
 * kept per interface on that thread and become rates at the next reading. Several signals before
 * the thread wakes merge into one poll. Terminate sets the flag before signalling, so the loop
 * exits when it wakes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ValteMex.Logging;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    /// <summary>
    /// Measures the traffic of the devices' interfaces. Each UpdateMonitoringInfo reads, on the
    /// monitor's own thread, the in and out octet counters of every interface of the devices that
    /// have credentials, and sets InTraffic and OutTraffic to the bits per second since the
    /// previous reading.
    /// </summary>
    public class TrafficMonitor
    {
        public static class Constants
        {
            /// <summary>
            /// Positions in the SNMPv3 result of the credential dialogs.
            /// </summary>
            public enum SNMP3CredentialsIndexes
            {
                CredentialSetName = 1
            }
        }

        /// <summary>
        /// Prefixes of the MIB-II ifInOctets and ifOutOctets columns; the interface's SNMP index is
        /// appended, so index 3 gives ...10.3 and ...16.3.
        /// </summary>
        private const string IfInOctets = "1.3.6.1.2.1.2.2.1.10.";
        private const string IfOutOctets = "1.3.6.1.2.1.2.2.1.16.";

        private static readonly Log _log = new Log();
        private readonly List<NetworkDevice> _devices = new List<NetworkDevice>();
        /// <summary>
        /// Used only by the monitor thread, so it needs no lock.
        /// </summary>
        private readonly Dictionary<NetworkInterfaceInfo, Sample> _samples = new Dictionary<NetworkInterfaceInfo, Sample>();
        /// <summary>
        /// Auto-reset, so each WaitOne consumes one signal.
        /// </summary>
        private readonly AutoResetEvent _poll = new AutoResetEvent(false);
        /// <summary>
        /// volatile, so the monitor thread sees the flag set by another thread.
        /// </summary>
        private volatile bool _terminated;

        public TrafficMonitor()
        {
            new Thread(Run) { Name = "Traffic monitor", IsBackground = true }.Start();
        }

        public void AddDevice(NetworkDevice device)
        {
            lock (_devices)
                _devices.Add(device);
        }

        public void UpdateMonitoringInfo()
        {
            _poll.Set();
        }

        public void Terminate()
        {
            _terminated = true;
            _poll.Set();
        }

        private void Run()
        {
            // The flag is checked only after waking, so a poll in progress finishes before the
            // loop ends.
            while (_poll.WaitOne() && !_terminated)
            {
                NetworkDevice[] devices;
                lock (_devices)
                    devices = _devices.ToArray();
                foreach (var device in devices.Where(d => d.Credentials != null))
                {
                    try
                    {
                        Poll(device);
                    }
                    catch (Exception ex)
                    {
                        _log.Error("Traffic of " + device.IPAddress + " not read", ex);
                    }
                }
            }
        }

        private void Poll(NetworkDevice device)
        {
            // A copy, so position i keeps lining up with the OID pairs built from it.
            var interfaces = device.Interfaces.ToList();
            if (interfaces.Count == 0)
                return;
            // Two OIDs per interface, in then out; indexes 1 and 3 give ...10.1, ...16.1, ...10.3,
            // ...16.3, so interface i reads values[2i] and values[2i+1].
            var oids = interfaces.SelectMany(nic => new[] { IfInOctets + nic.SnmpIndex, IfOutOctets + nic.SnmpIndex }).ToArray();
            var values = SnmpSession.Get(device.IPAddress, device.Credentials, oids);
            // With no answer, every sample and rate of the device stays as it was.
            if (values == null)
                return;

            var now = DateTime.Now;
            for (int i = 0; i < interfaces.Count; i++)
            {
                uint inOctets, outOctets;
                // An unparsable value skips that interface, and its previous sample is kept.
                if (!uint.TryParse(values[2 * i], out inOctets) || !uint.TryParse(values[2 * i + 1], out outOctets))
                    continue;
                var nic = interfaces[i];
                Sample last;
                // The first reading only stores a sample, so rates appear from the second poll on.
                if (_samples.TryGetValue(nic, out last))
                {
                    double seconds = (now - last.Time).TotalSeconds;
                    // The unchecked uint difference survives one counter wrap: 4294967290 then 10
                    // gives 16 octets. The difference is promoted to long before *8, and 1,500,000
                    // octets over 10 s give 1,200,000 bits per second.
                    nic.InTraffic = (long)(unchecked(inOctets - last.InOctets) * 8 / seconds);
                    nic.OutTraffic = (long)(unchecked(outOctets - last.OutOctets) * 8 / seconds);
                }
                // Replaced after every readable reading, so each rate covers only the interval
                // since the previous one.
                _samples[nic] = new Sample { Time = now, InOctets = inOctets, OutOctets = outOctets };
            }
        }

        /// <summary>
        /// The raw counters of one reading and the local time it was taken.
        /// </summary>
        private struct Sample
        {
            public DateTime Time;
            public uint InOctets;
            public uint OutOctets;
        }
    }
}
