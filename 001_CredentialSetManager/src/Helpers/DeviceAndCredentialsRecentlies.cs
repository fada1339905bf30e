using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CredentialSetManager.Helpers
{
    /// <summary>
    /// The history of the device-and-credentials dialogs: the last device with its SNMP version and
    /// credential, kept in DevicesHistory.StorageFile.
    /// </summary>
    internal class DeviceAndCredentialsRecentlies
    {
        private string mLastDevice = String.Empty;
        private string mLastCommunity = String.Empty;
        private string mLastSNMP3CredentialSet = String.Empty;
        private SNMPVersionType mLastSNMPVersion = SNMPVersionType.NoSNMP;

        /// <summary>
        /// Gets the last device.
        /// </summary>
        public string LastDevice { get { return mLastDevice; } }

        /// <summary>
        /// Gets the last community string.
        /// </summary>
        public string LastCommunity { get { return mLastCommunity; } }

        /// <summary>
        /// Gets the last SNMPv3 credential set.
        /// </summary>
        public string LastSNMP3CredentialSet { get { return mLastSNMP3CredentialSet; } }

        /// <summary>
        /// Gets the SNMP version last used with the last device.
        /// </summary>
        public SNMPVersionType LastSNMPVersion { get { return mLastSNMPVersion; } }

        /// <summary>
        /// Reads the history; without a file every value stays empty and the version NoSNMP.
        /// </summary>
        public void Retrieve()
        {
            if (!File.Exists(DevicesHistory.StorageFile))
            {
                return;
            }
            XElement root = Load().Root;
            mLastDevice = (string)root.Attribute(DevicesHistory.RootElementLastDevice) ?? String.Empty;
            mLastCommunity = (string)root.Attribute(DevicesHistory.RootElementLastCommunity) ?? String.Empty;
            mLastSNMP3CredentialSet = (string)root.Attribute(DevicesHistory.RootElementLastSNMP3CredentialSet) ?? String.Empty;
            XElement credential = FindCredential(root, mLastDevice);
            if (credential != null)
            {
                mLastSNMPVersion = (SNMPVersionType)(int)credential.Attribute(DevicesHistory.SNMPVersion);
            }
        }

        /// <summary>
        /// Records the device with the version and credential (community string or SNMPv3 set) it was used with.
        /// </summary>
        public void Store(string device, SNMPVersionType version, string credential)
        {
            XDocument document = File.Exists(DevicesHistory.StorageFile) ?
                Load() : new XDocument(new XElement(DevicesHistory.RootElement));
            XElement root = document.Root;
            root.SetAttributeValue(DevicesHistory.RootElementLastDevice, device);
            root.SetAttributeValue(version == SNMPVersionType.SNMP3 ? DevicesHistory.RootElementLastSNMP3CredentialSet :
                DevicesHistory.RootElementLastCommunity, credential);
            XElement entry = FindCredential(root, device);
            if (entry == null)
            {
                entry = new XElement(DevicesHistory.RecentlyCredential, new XAttribute(DevicesHistory.Device, device));
                root.Add(entry);
            }
            entry.SetAttributeValue(DevicesHistory.SNMPVersion, (int)version);
            entry.SetAttributeValue(DevicesHistory.LastCredential, credential);
            document.Save(DevicesHistory.StorageFile);
        }

        private static XDocument Load()
        {
            using (Stream stream = File.OpenRead(DevicesHistory.StorageFile))
            {
                return XDocument.Load(stream);
            }
        }

        private static XElement FindCredential(XElement root, string device)
        {
            return root.Elements(DevicesHistory.RecentlyCredential)
                .FirstOrDefault(e => (string)e.Attribute(DevicesHistory.Device) == device);
        }
    }
}
