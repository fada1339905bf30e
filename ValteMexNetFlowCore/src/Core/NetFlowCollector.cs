/*
 * Tracks one exporter's interfaces by SNMP index and stores the flows of at most one chosen
 * interface. Process runs once per datagram. It first records every input and output index as a
 * seen interface, then passes the matching flows to the capture store, if one is set. The
 * interface table is guarded by locking on the dictionary and the capture state by _captureLock.
 * Process takes these locks one after the other and never holds both. StartCapture only accepts an
 * interface that some flow has already named, and the capture events are raised after the lock is
 * released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Logging;

namespace ValteMex.NetFlow.Core
{
    /// <summary>
    /// A NetFlow exporter heard by the receiver. It knows the interfaces seen in its flows and
    /// captures the flows of one interface at a time into a data store.
    /// </summary>
    public class NetFlowCollector
    {
        private static readonly Log _log = new Log();
        /// <summary>
        /// Entries are only ever added, never removed, and every access locks on this dictionary.
        /// </summary>
        private readonly Dictionary<int, NetworkInterface> _interfaces = new Dictionary<int, NetworkInterface>();
        private readonly object _captureLock = new object();
        /// <summary>
        /// This field and _captureStore are set and cleared together under _captureLock, so when
        /// the store is non-null the interface is too.
        /// </summary>
        private NetworkInterface _capturedInterface;
        private INetFlowDataStore _captureStore;

        internal NetFlowCollector(IPAddress address)
        {
            Address = address;
            Name = address.ToString();
        }

        public event EventHandler<CollectorCaptureEventArgs> CaptureStarted;
        public event EventHandler<CollectorCaptureEventArgs> CaptureStopped;

        public IPAddress Address { get; private set; }

        public string Name { get; set; }

        public IList<NetworkInterface> GetInterfaces()
        {
            // The list is a copy sorted by SNMP index, so callers can walk it without holding the
            // lock.
            lock (_interfaces)
                return _interfaces.Values.OrderBy(nic => nic.SNMPIndex).ToList();
        }

        public bool HasInterface(int snmpIndex)
        {
            lock (_interfaces)
                return _interfaces.ContainsKey(snmpIndex);
        }

        /// <summary>
        /// Returns null when no flow has named this interface.
        /// </summary>
        public NetworkInterface GetInterface(int snmpIndex)
        {
            NetworkInterface nic;
            lock (_interfaces)
                _interfaces.TryGetValue(snmpIndex, out nic);
            return nic;
        }

        /// <summary>
        /// Stores from now on every flow that enters (In) or leaves (Out) the interface, stopping
        /// any capture in progress first.
        /// </summary>
        public void StartCapture(int snmpIndex, INetFlowDataStore store)
        {
            NetworkInterface nic = GetInterface(snmpIndex);
            if (nic == null)
                throw new ArgumentException("No flow has been seen on interface " + snmpIndex, "snmpIndex");

            // The previous capture ends, and its CaptureStopped is raised, before the new one is
            // set; a Process call in between stores nothing.
            StopCapture();
            lock (_captureLock)
            {
                _captureStore = store;
                _capturedInterface = nic;
            }
            CaptureStarted?.Invoke(this, new CollectorCaptureEventArgs(nic));
        }

        public void StopCapture()
        {
            NetworkInterface nic;
            lock (_captureLock)
            {
                nic = _capturedInterface;
                _capturedInterface = null;
                _captureStore = null;
            }
            // When nothing was being captured, no event is raised.
            if (nic != null)
                CaptureStopped?.Invoke(this, new CollectorCaptureEventArgs(nic));
        }

        internal void Process(IList<NetFlowRecord> flows, DateTime received)
        {
            lock (_interfaces)
            {
                foreach (NetFlowRecord flow in flows)
                {
                    // Both indexes of every flow count as seen. For example, a flow from index 3
                    // to index 7 creates or refreshes interfaces 3 and 7 with LastSeen set to the
                    // receive time.
                    See(flow.InputIndex, received);
                    See(flow.OutputIndex, received);
                }
            }

            lock (_captureLock)
            {
                if (_captureStore == null)
                    return;
                // Non-null here, because it is set together with _captureStore.
                int index = _capturedInterface.SNMPIndex;
                try
                {
                    // The store is written while _captureLock is held, so StartCapture and
                    // StopCapture wait for it to finish. A flow whose input and output are both
                    // the captured index is stored once for each direction, and an empty list is
                    // still passed when no flow matches.
                    _captureStore.AddFlows(index, TrafficDirection.In, flows.Where(f => f.InputIndex == index).ToList());
                    _captureStore.AddFlows(index, TrafficDirection.Out, flows.Where(f => f.OutputIndex == index).ToList());
                }
                catch (Exception ex)
                {
                    // A store failure is logged and swallowed, so the receiving loop keeps
                    // running.
                    _log.Error("NTA Core: Error storing flows of " + Name, ex);
                }
            }
        }

        /// <summary>
        /// Callers must hold the lock on _interfaces; the ushort index widens to the int key.
        /// </summary>
        private void See(ushort snmpIndex, DateTime received)
        {
            NetworkInterface nic;
            if (!_interfaces.TryGetValue(snmpIndex, out nic))
            {
                nic = new NetworkInterface(this, snmpIndex);
                _interfaces.Add(snmpIndex, nic);
            }
            nic.LastSeen = received;
        }
    }
}
