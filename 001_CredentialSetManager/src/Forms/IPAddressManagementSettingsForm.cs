using System.Data;
using System.Windows.Forms;

namespace CredentialSetManager.Forms
{
    /// <summary>
    /// The IP address management settings: SNMP discovery with its credentials, pings, and publishing to the web.
    /// </summary>
    internal class IPAddressManagementSettingsForm : CredentialsForm
    {
        private CheckBox mEnableSNMPDiscovery;
        private NumericUpDown mNumberOfPingsPerAddress;
        private NumericUpDown mDelayBetweenPings;
        private NumericUpDown mPingTimeout;
        private CheckBox mEnableAutopublishToTheWeb;
        private TextBox mAutoPublishPath;
        private NumericUpDown mAutoPublishPeriod;
        private CheckBox mPublishAllIpAddresses;

        /// <summary>
        /// Edits the given tables in place through the database helper.
        /// </summary>
        public IPAddressManagementSettingsForm(DataTable ipTable, DataTable communityTable, DataTable snmp3GroupsTable,
            DataTable snmp3PrivateTable, DataTable communityRelationsTable, DataTable snmp3RelationsTable, DatabaseHelper databaseHelper)
            : base(ipTable, communityTable, snmp3GroupsTable, snmp3RelationsTable, communityRelationsTable, snmp3PrivateTable)
        {
            mDatabaseHelper = databaseHelper;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.HideDevices();
            this.mEnableSNMPDiscovery = AddCheckBoxRow("Enable SNMP discovery");
            this.mNumberOfPingsPerAddress = AddNumberRow("Pings per address:");
            this.mDelayBetweenPings = AddNumberRow("Delay between pings (ms):");
            this.mPingTimeout = AddNumberRow("Ping timeout (ms):");
            this.mEnableAutopublishToTheWeb = AddCheckBoxRow("Publish to the web automatically");
            this.mAutoPublishPath = new TextBox { Width = 200 };
            this.AddRow("Publish path:", mAutoPublishPath);
            this.mAutoPublishPeriod = AddNumberRow("Publish every (minutes):");
            this.mPublishAllIpAddresses = AddCheckBoxRow("Publish all IP addresses");
            this.Text = "IP Address Management Settings";
        }

        /// <summary>
        /// Gets or sets whether SNMP discovery is enabled.
        /// </summary>
        public bool EnableSNMPDiscovery { get { return mEnableSNMPDiscovery.Checked; } set { mEnableSNMPDiscovery.Checked = value; } }

        /// <summary>
        /// Gets or sets the number of pings per address.
        /// </summary>
        public int NumberOfPingsPerAddress { get { return (int)mNumberOfPingsPerAddress.Value; } set { mNumberOfPingsPerAddress.Value = value; } }

        /// <summary>
        /// Gets or sets the delay between pings.
        /// </summary>
        public int DelayBetweenPings { get { return (int)mDelayBetweenPings.Value; } set { mDelayBetweenPings.Value = value; } }

        /// <summary>
        /// Gets or sets the ping timeout.
        /// </summary>
        public int PingTimeout { get { return (int)mPingTimeout.Value; } set { mPingTimeout.Value = value; } }

        /// <summary>
        /// Gets or sets whether the addresses are published to the web automatically.
        /// </summary>
        public bool EnableAutopublishToTheWeb { get { return mEnableAutopublishToTheWeb.Checked; } set { mEnableAutopublishToTheWeb.Checked = value; } }

        /// <summary>
        /// Gets or sets where the addresses are published.
        /// </summary>
        public string AutoPublishPath { get { return mAutoPublishPath.Text; } set { mAutoPublishPath.Text = value; } }

        /// <summary>
        /// Gets or sets the publishing period.
        /// </summary>
        public int AutoPublishPeriod { get { return (int)mAutoPublishPeriod.Value; } set { mAutoPublishPeriod.Value = value; } }

        /// <summary>
        /// Gets or sets whether all IP addresses are published.
        /// </summary>
        public bool PublishAllIpAddresses { get { return mPublishAllIpAddresses.Checked; } set { mPublishAllIpAddresses.Checked = value; } }
    }
}
