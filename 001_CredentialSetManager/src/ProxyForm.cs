using System.Collections.Generic;
using System.Windows.Forms;

using CredentialSetManager.Helpers;

namespace CredentialSetManager
{
    /// <summary>
    /// The form behind Interop.ProxyForm: every member runs the matching CredentialManager method. The
    /// preferences and lists set here are handed to the next Show...Settings call, whose settings the
    /// Retrieve... members return.
    /// </summary>
    internal class ProxyForm : Form
    {
        private readonly CredentialManager mCredentialManager = new CredentialManager();

        private int mDelayBetweenPings = IPNetworkBrowserDefaultSettings.DelayBetweenPings;
        private int mPingsTransmittedPerNode = IPNetworkBrowserDefaultSettings.PingsTransmittedPerNode;
        private int mPingTimeout = IPNetworkBrowserDefaultSettings.PingTimeout;
        private int mPacketTimeToLive = IPNetworkBrowserDefaultSettings.PacketTimeToLive;
        private int mPacketTimeout = IPNetworkBrowserDefaultSettings.PacketTimeout;
        private int mQueryAttempts = IPNetworkBrowserDefaultSettings.QueryAttempts;
        private bool mUseDialupConnection;

        private bool mIPAMEnableSNMPDiscovery;
        private int mNumberOfPingsPerAddress = IPAddressManagementDefaultSettings.NumberOfPingsPerAddress;
        private int mIPAMDelayBetweenPings = IPAddressManagementDefaultSettings.DelayBetweenPings;
        private int mIPAMPingTimeout = IPAddressManagementDefaultSettings.PingTimeout;
        private bool mEnableAutopublishToTheWeb = IPAddressManagementDefaultSettings.EnableAutopublishToTheWeb;
        private string mAutoPublishPath = string.Empty;
        private int mAutoPublishPeriod = IPAddressManagementDefaultSettings.AutoPublishEveryNMinutes;
        private bool mPublishAllIpAddresses = IPAddressManagementDefaultSettings.PublishAllIpAddresses;

        private bool mTraceEnableSNMPDiscovery = TraceRouteDefaultSettings.EnableSNMPDiscovery;
        private int mICMPTimeout = TraceRouteDefaultSettings.ICMPTimeout;
        private int mSNMPTimeout = TraceRouteDefaultSettings.SNMPTimeout;
        private int mSNMPRetries = TraceRouteDefaultSettings.SNMPRetries;
        private int mMaximumNumberOfHops = TraceRouteDefaultSettings.MaximumNumberOfHops;
        private bool mPlaySoundsDuringTrace = TraceRouteDefaultSettings.PlaySoundDuringTrace;
        private int mCacheDNSInformationForNDays = TraceRouteDefaultSettings.CacheDNSInformationForNDays;
        private string mDBConnectionString = string.Empty;
        private string mClearDNSCacheSQLCommand = string.Empty;
        private string mClearTraceCacheSqlCommand = string.Empty;

        private readonly List<string> mCredentials = new List<string>();
        private readonly List<string> mAvailableFields = new List<string>();
        private readonly List<string> mSelectedFields = new List<string>();

        private string[] mIPNetworkBrowserSettings;
        private string[] mIPAddressManagementSettings;
        private string[] mTraceRouteSettings;
        private string[] mSnmpRealTimeGraphWizardSettings;

        /// <summary>
        /// Shows the SNMP credentials dialog.
        /// </summary>
        public object ShowSNMPCredentialsDialog()
        {
            return mCredentialManager.ShowSNMPCredentials();
        }

        /// <summary>
        /// Shows the SNMP credentials dialog for the device, with the version selected.
        /// </summary>
        public object ShowSNMPCredentialsDialog(string deviceName, int snmpVersion)
        {
            return mCredentialManager.ShowSNMPCredentials(deviceName, snmpVersion);
        }

        /// <summary>
        /// Returns the five last stored devices.
        /// </summary>
        public object GetTop5Devices()
        {
            return mCredentialManager.GetTop5Devices();
        }

        /// <summary>
        /// Returns the community strings of the device.
        /// </summary>
        public object GetCommunityByDevice(string deviceName)
        {
            return mCredentialManager.GetCommunityByDevice(deviceName);
        }

        /// <summary>
        /// Stores the device with the community string.
        /// </summary>
        public bool StoreSNMP2Credentials(string deviceName, string communityString)
        {
            return mCredentialManager.StoreSNMP2Credentials(deviceName, communityString);
        }

        /// <summary>
        /// Returns the SNMPv3 credential set names of the device.
        /// </summary>
        public object GetSNMP3CredentialsByDevice(string deviceName)
        {
            return mCredentialManager.GetSNMP3CredentialsByDevice(deviceName);
        }

        /// <summary>
        /// Returns the private data of the SNMPv3 credential set.
        /// </summary>
        public object GetSNMP3PrivateData(string SNMP3GroupName)
        {
            return mCredentialManager.GetSNMP3PrivateData(SNMP3GroupName);
        }

        /// <summary>
        /// Stores the device with the SNMPv3 credential set and its private data.
        /// </summary>
        public bool StoreSNMP3Credentials(string deviceName, string setName, string userName, string context, string authPassword, string authType, string authKey, string privPassword, string privType, string privKey)
        {
            return mCredentialManager.StoreSNMP3Credentials(new string[] { deviceName, setName, userName, context,
                authPassword, authType, authKey, privPassword, privType, privKey });
        }

        /// <summary>
        /// Shows the SNMPv3 private data dialog.
        /// </summary>
        public object ShowAddSNMP3PrivateDataDialog()
        {
            return mCredentialManager.ShowAddSNMP3PrivateDataDialog();
        }

        /// <summary>
        /// Shows the add node wizard.
        /// </summary>
        public object ShowNetworkPerformanceMonitorWizard()
        {
            return mCredentialManager.ShowNetworkPerformanceMonitorWizard();
        }

        /// <summary>
        /// Shows the credentials manager.
        /// </summary>
        public void ShowCredentialsManager()
        {
            mCredentialManager.ShowCredentialsManager();
        }

        /// <summary>
        /// Sets the device description of the credentials dialogs.
        /// </summary>
        public void SetDeviceLabel(string description)
        {
            mCredentialManager.DeviceDescription = description;
        }

        /// <summary>
        /// Sets the title of the credentials dialogs.
        /// </summary>
        public void SetTitle(string title)
        {
            mCredentialManager.Title = title;
        }

        /// <summary>
        /// Keeps the IP network browser preferences.
        /// </summary>
        public void SetIPNetworkBrowserPreferences(int delayBetweenPings, int pingsTransmittedPerNode, int pingTimeout, int packetTimeToLive, int packetTimeout, int queryAttempts, bool useDialupConnection)
        {
            mDelayBetweenPings = delayBetweenPings;
            mPingsTransmittedPerNode = pingsTransmittedPerNode;
            mPingTimeout = pingTimeout;
            mPacketTimeToLive = packetTimeToLive;
            mPacketTimeout = packetTimeout;
            mQueryAttempts = queryAttempts;
            mUseDialupConnection = useDialupConnection;
        }

        /// <summary>
        /// Keeps the IP address management preferences.
        /// </summary>
        public void SetIPAddressManagementPreferences(bool enableSNMPDiscovery, int numberOfPingsPerAddress, int delayBetweenPings, int pingTimeout, bool enableAutopublishToTheWeb)
        {
            mIPAMEnableSNMPDiscovery = enableSNMPDiscovery;
            mNumberOfPingsPerAddress = numberOfPingsPerAddress;
            mIPAMDelayBetweenPings = delayBetweenPings;
            mIPAMPingTimeout = pingTimeout;
            mEnableAutopublishToTheWeb = enableAutopublishToTheWeb;
        }

        /// <summary>
        /// Keeps the IP address management publishing preferences.
        /// </summary>
        public void SetIPAddressManagementAutoPublish(string autoPublishPath, int autoPublishPeriod, bool publishAllIpAddresses)
        {
            mAutoPublishPath = autoPublishPath;
            mAutoPublishPeriod = autoPublishPeriod;
            mPublishAllIpAddresses = publishAllIpAddresses;
        }

        /// <summary>
        /// Keeps the trace route preferences.
        /// </summary>
        public void SetTraceRoutePreferences(bool enableSNMPDiscovery, int icmpTimeout, int snmpTimeout, int snmpRetries, int maximumNumberOfHops, bool playSoundsDuringTrace, int cacheDNSInformationForNDays)
        {
            mTraceEnableSNMPDiscovery = enableSNMPDiscovery;
            mICMPTimeout = icmpTimeout;
            mSNMPTimeout = snmpTimeout;
            mSNMPRetries = snmpRetries;
            mMaximumNumberOfHops = maximumNumberOfHops;
            mPlaySoundsDuringTrace = playSoundsDuringTrace;
            mCacheDNSInformationForNDays = cacheDNSInformationForNDays;
        }

        /// <summary>
        /// Keeps the trace route database and its two cache-clearing commands.
        /// </summary>
        public void SetTraceRouteDBSettings(string dbConnectionString, string clearDNSCacheSQLCommand, string clearTraceCacheSqlCommand)
        {
            mDBConnectionString = dbConnectionString;
            mClearDNSCacheSQLCommand = clearDNSCacheSQLCommand;
            mClearTraceCacheSqlCommand = clearTraceCacheSqlCommand;
        }

        /// <summary>
        /// Empties the credential names.
        /// </summary>
        public void ClearCredentials()
        {
            mCredentials.Clear();
        }

        /// <summary>
        /// Adds a credential name; the settings dialogs tell community strings and SNMPv3 sets apart by name.
        /// </summary>
        public void AddCredential(string name, int snmpVersion)
        {
            mCredentials.Add(name);
        }

        /// <summary>
        /// Empties the available trace fields.
        /// </summary>
        public void ClearAvailableFields()
        {
            mAvailableFields.Clear();
        }

        /// <summary>
        /// Adds an available trace field.
        /// </summary>
        public void AddAvailableField(string field)
        {
            mAvailableFields.Add(field);
        }

        /// <summary>
        /// Empties the selected trace fields.
        /// </summary>
        public void ClearSelectedFields()
        {
            mSelectedFields.Clear();
        }

        /// <summary>
        /// Adds a selected trace field.
        /// </summary>
        public void AddSelectedField(string field)
        {
            mSelectedFields.Add(field);
        }

        /// <summary>
        /// Shows the IP network browser settings with the kept preferences.
        /// </summary>
        public bool ShowIPNetworkBrowserSettings()
        {
            return mCredentialManager.ShowIPNetworkSettings(mDelayBetweenPings, mPingsTransmittedPerNode, mPingTimeout,
                mPacketTimeToLive, mPacketTimeout, mQueryAttempts, mUseDialupConnection, new List<string>(mCredentials),
                out mIPNetworkBrowserSettings);
        }

        /// <summary>
        /// Shows the IP address management settings with the kept preferences.
        /// </summary>
        public bool ShowIPAddressManagementSettings()
        {
            return mCredentialManager.ShowIPAddressManagementSettings(mIPAMEnableSNMPDiscovery, new List<string>(mCredentials),
                mNumberOfPingsPerAddress, mIPAMDelayBetweenPings, mIPAMPingTimeout, mEnableAutopublishToTheWeb,
                out mIPAddressManagementSettings, mAutoPublishPath, mAutoPublishPeriod, mPublishAllIpAddresses);
        }

        /// <summary>
        /// Shows the trace route settings with the kept preferences and fields.
        /// </summary>
        public bool ShowTraceRouteSettings()
        {
            return mCredentialManager.ShowTraceRouteSettings(mTraceEnableSNMPDiscovery, new List<string>(mCredentials),
                mICMPTimeout, mSNMPTimeout, mSNMPRetries, mMaximumNumberOfHops, mPlaySoundsDuringTrace,
                mCacheDNSInformationForNDays, new List<string>(mAvailableFields), new List<string>(mSelectedFields),
                out mTraceRouteSettings, mDBConnectionString, mClearDNSCacheSQLCommand, mClearTraceCacheSqlCommand);
        }

        /// <summary>
        /// Shows the SNMP real time graph wizard.
        /// </summary>
        public bool ShowSnmpRealTimeGraphWizard()
        {
            return mCredentialManager.ShowSNMPRealTimeGraphWizard(out mSnmpRealTimeGraphWizardSettings);
        }

        /// <summary>
        /// Returns the settings of the last IP network browser settings dialog, null unless it ended with OK.
        /// </summary>
        public object RetrieveIPNetworkBrowserSettings()
        {
            return mIPNetworkBrowserSettings;
        }

        /// <summary>
        /// Returns the settings of the last IP address management settings dialog, null unless it ended with OK.
        /// </summary>
        public object RetrieveIPAddressManagementSettings()
        {
            return mIPAddressManagementSettings;
        }

        /// <summary>
        /// Returns the settings of the last trace route settings dialog, null unless it ended with OK.
        /// </summary>
        public object RetrieveTraceRouteSettings()
        {
            return mTraceRouteSettings;
        }

        /// <summary>
        /// Returns the SNMP version number, device and community or SNMPv3 set name chosen in the last SNMP real time
        /// graph wizard, null if it was cancelled.
        /// </summary>
        public object RetrieveShowSnmpRealTimeGraphWizardSettings()
        {
            return mSnmpRealTimeGraphWizardSettings;
        }

        /// <summary>
        /// Shows the bandwidth gauge wizard, owned by the window of the given handle.
        /// </summary>
        public object ShowBandwidthGaugeCredentialsDialog(int owner, int timeout, int retries, int defaultPollInterval)
        {
            return mCredentialManager.ShowBandwidthGaugeCredentials(owner, timeout, retries, defaultPollInterval);
        }

        /// <summary>
        /// Returns the credentials of the last device used.
        /// </summary>
        public object GetLastDeviceWithCredentials()
        {
            return mCredentialManager.GetLastDeviceWithCredentials();
        }
    }
}
