/*
 * Runs a single-consumer work queue. LookupDeviceInfo enqueues addresses under a lock and pulses,
 * and the background thread started by the constructor waits, takes one address and looks it up
 * outside the lock. A lookup first asks CredentialHint handlers for credentials and falls back to
 * the default community. It then reads two system values and, if they answer, walks the interface
 * table before raising LookupComplete. Exit wakes the thread so it returns, dropping whatever is
 * still queued.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ValteMex.Logging;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.VendorIcons;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    /// <summary>
    /// Reads the name, vendor and interfaces of devices over SNMP, one at a time on its own thread,
    /// and raises its events on that thread. The credentials come from CredentialHint; a device
    /// that has none there is tried with the community "public", and NewCredentialsFound reports it
    /// when that answers.
    /// </summary>
    public class DeviceLookupQueue
    {
        private const string DefaultCommunity = "public";
        /// <summary>
        /// sysName and sysObjectID are standard MIB-II scalars (hence the trailing .0), while
        /// IfDescr is the ifDescr column, read by walking it.
        /// </summary>
        private const string SysName = "1.3.6.1.2.1.1.5.0";
        private const string SysObjectID = "1.3.6.1.2.1.1.2.0";
        private const string IfDescr = "1.3.6.1.2.1.2.2.1.2";

        private static readonly Log _log = new Log();
        /// <summary>
        /// The queue also serves as the lock and monitor object of the Wait/Pulse handshake.
        /// </summary>
        private readonly Queue<string> _queue = new Queue<string>();
        private readonly DiscoveryDB _discoveryDB;
        /// <summary>
        /// Read and written only while holding the _queue lock.
        /// </summary>
        private bool _exit;

        public DeviceLookupQueue(DiscoveryDB discoveryDB)
        {
            _discoveryDB = discoveryDB;
            // A background thread, so a lookup still waiting on a device does not keep the process
            // alive at exit.
            new Thread(Run) { Name = "Device lookup", IsBackground = true }.Start();
        }

        public event EventHandler<DeviceLookupEventArgs<NetworkDevice>> LookupComplete;
        public event EventHandler<CredentialHintEventArgs<string>> CredentialHint;
        public event EventHandler<NewCredentialsEventArgs> NewCredentialsFound;

        /// <summary>
        /// Queues a lookup of the address, unless one is already waiting.
        /// </summary>
        public void LookupDeviceInfo(string ipAddress)
        {
            lock (_queue)
            {
                // Only waiting entries are checked, so an address whose lookup is running now can
                // be queued again.
                if (_queue.Contains(ipAddress))
                    return;
                _queue.Enqueue(ipAddress);
                // Monitor.Pulse must be called while holding the lock, and it wakes the waiting
                // worker.
                Monitor.Pulse(_queue);
            }
        }

        public void Exit()
        {
            lock (_queue)
            {
                _exit = true;
                Monitor.Pulse(_queue);
            }
        }

        private void Run()
        {
            while (true)
            {
                string ipAddress;
                lock (_queue)
                {
                    // Waiting in a loop covers wakeups that find the queue still empty.
                    while (_queue.Count == 0 && !_exit)
                        Monitor.Wait(_queue);
                    // Exit takes priority over pending work, and queued addresses are abandoned.
                    if (_exit)
                        return;
                    ipAddress = _queue.Dequeue();
                }
                try
                {
                    // Runs outside the lock, so callers can keep queueing while SNMP calls block.
                    Lookup(ipAddress);
                }
                catch (Exception ex)
                {
                    // A failure is logged and the loop goes on with the next address.
                    _log.Error("Lookup of " + ipAddress + " failed", ex);
                }
            }
        }

        private void Lookup(string ipAddress)
        {
            var hint = new CredentialHintEventArgs<string>(ipAddress);
            if (CredentialHint != null)
                CredentialHint(this, hint);
            // Credentials stays null unless a handler sets it; the fallback is an
            // SNMPCredentialsV2 with the default community.
            var credentials = hint.Credentials ?? new SNMPCredentialsV2(DefaultCommunity);

            // system[0] is sysName and system[1] sysObjectID, in the order the OIDs are passed;
            // null means the device did not answer.
            var system = SnmpSession.Get(ipAddress, credentials, SysName, SysObjectID);
            if (system == null)
            {
                _log.InfoFormat("Device {0} does not answer SNMP.", ipAddress);
                return;
            }
            // Raised only when no handler supplied credentials and the default community answered.
            if (hint.Credentials == null && NewCredentialsFound != null)
                NewCredentialsFound(this, new NewCredentialsEventArgs(ipAddress, SNMPVersion.SNMP2, DefaultCommunity));

            // Without a DiscoveryDB the vendor is an empty VendorInfo.
            var vendor = _discoveryDB == null ? new VendorInfo() : _discoveryDB.GetVendorInfo(system[1]);
            // An empty sysName falls back to the address as the device name, and the credentials
            // that answered stay on the device for later polling.
            var device = new NetworkDevice(system[0].Length > 0 ? system[0] : ipAddress, ipAddress, vendor) { Credentials = credentials };
            // Each row of the walk becomes one interface of the device.
            foreach (var row in SnmpSession.Walk(ipAddress, credentials, IfDescr))
                device.Interfaces.Add(new NetworkInterfaceInfo(device, row.Key, row.Value));

            // Raised on the lookup thread, so handlers that touch controls must marshal the call
            // to the UI thread.
            if (LookupComplete != null)
                LookupComplete(this, new DeviceLookupEventArgs<NetworkDevice>(device));
        }
    }

    /// <summary>
    /// Carries the finished lookup result; this queue uses it with NetworkDevice.
    /// </summary>
    public class DeviceLookupEventArgs<T> : EventArgs
    {
        public DeviceLookupEventArgs(T device)
        {
            Device = device;
        }

        public T Device { get; private set; }
    }

    /// <summary>
    /// Asks for the credentials of a device; a handler that knows them sets Credentials.
    /// </summary>
    public class CredentialHintEventArgs<T> : EventArgs
    {
        public CredentialHintEventArgs(T device)
        {
            Device = device;
        }

        public T Device { get; private set; }

        /// <summary>
        /// Null until a handler supplies credentials, and Lookup treats null as none known.
        /// </summary>
        public ISNMPCredentials Credentials { get; set; }
    }

    /// <summary>
    /// Reports the address, SNMP version and community string, as CredentialSet, that worked for a
    /// device that had no credentials.
    /// </summary>
    public class NewCredentialsEventArgs : EventArgs
    {
        public NewCredentialsEventArgs(string device, SNMPVersion version, string credentialSet)
        {
            Device = device;
            SNMPVersion = version;
            CredentialSet = credentialSet;
        }

        public string Device { get; private set; }
        public SNMPVersion SNMPVersion { get; private set; }
        public string CredentialSet { get; private set; }
    }
}
