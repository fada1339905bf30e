/*
 * Every member locks the same dictionary, so one instance can be shared between the lookup thread
 * and the UI. Load replaces the contents with the file's lines. Save copies the entries while
 * holding the lock and writes the file after releasing it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    /// <summary>
    /// The SNMP version and credential set of each device, by address or name, kept between runs
    /// in Devices.txt (one tab-separated line a device) in the application's data folder.
    /// </summary>
    public class DeviceStorage
    {
        /// <summary>
        /// Keys ignore case, so "Router1" and "router1" are one device, and a later duplicate line
        /// in the file replaces the earlier one.
        /// </summary>
        private readonly Dictionary<string, DeviceCredentialInfo> _devices = new Dictionary<string, DeviceCredentialInfo>(StringComparer.OrdinalIgnoreCase);

        public static string FileName
        {
            get { return Path.Combine(DirectoryHelper.ApplicationDataLocation, "Devices.txt"); }
        }

        public void Load()
        {
            lock (_devices)
            {
                _devices.Clear();
                if (!File.Exists(FileName))
                    return;
                foreach (string line in File.ReadAllLines(FileName))
                {
                    string[] fields = line.Split(new[] { '\t' }, 3);
                    // Lines with fewer than three fields are skipped, and a non-numeric version
                    // throws from int.Parse, leaving only the devices read so far. AddDevice takes
                    // the lock again, which is allowed because Monitor locks are re-entrant on one
                    // thread.
                    if (fields.Length == 3)
                        AddDevice(fields[0], (SNMPVersion)int.Parse(fields[1]), fields[2]);
                }
            }
        }

        public void Save()
        {
            // The folder is created first because WriteAllLines does not create it.
            DirectoryHelper.EnsureDirectoryExists(DirectoryHelper.ApplicationDataLocation);
            var lines = new List<string>();
            lock (_devices)
            {
                foreach (var device in _devices)
                    lines.Add(device.Key + "\t" + (int)device.Value.SNMPVersion + "\t" + device.Value.CredentialSet);
            }
            // Rewrites the whole file, and an empty store writes an empty file.
            File.WriteAllLines(FileName, lines);
        }

        public bool ContainsDevice(string device)
        {
            lock (_devices)
                return _devices.ContainsKey(device);
        }

        public void AddDevice(string device, SNMPVersion version, string credentialSet)
        {
            lock (_devices)
                _devices[device] = new DeviceCredentialInfo { SNMPVersion = version, CredentialSet = credentialSet };
        }

        public void RemoveDevice(string device)
        {
            lock (_devices)
                _devices.Remove(device);
        }

        public bool GetDeviceData(string device, out DeviceCredentialInfo info)
        {
            lock (_devices)
                return _devices.TryGetValue(device, out info);
        }
    }
}
