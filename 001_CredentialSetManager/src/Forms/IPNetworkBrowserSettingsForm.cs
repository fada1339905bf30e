using System.Data;
using System.Windows.Forms;

namespace CredentialSetManager.Forms
{
    /// <summary>
    /// The IP network browser settings: ping and query preferences and the credentials to browse with.
    /// </summary>
    internal class IPNetworkBrowserSettingsForm : CredentialsForm
    {
        private NumericUpDown mDelayBetweenPings;
        private NumericUpDown mPingsTransmittedPerNode;
        private NumericUpDown mPingTimeout;
        private NumericUpDown mPacketTimeToLive;
        private NumericUpDown mPacketTimeout;
        private NumericUpDown mQueryAttempts;
        private CheckBox mUseDialupConnection;

        /// <summary>
        /// Edits the given tables in place through the database helper.
        /// </summary>
        public IPNetworkBrowserSettingsForm(DatabaseHelper databaseHelper, DataTable communityTable, DataTable snmp3GroupsTable,
            DataTable snmp3PrivateTable, DataTable ipTable, DataTable communityRelationsTable, DataTable snmp3RelationsTable)
            : base(ipTable, communityTable, snmp3GroupsTable, snmp3RelationsTable, communityRelationsTable, snmp3PrivateTable)
        {
            mDatabaseHelper = databaseHelper;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.HideDevices();
            this.mDelayBetweenPings = AddNumberRow("Delay between pings (ms):");
            this.mPingsTransmittedPerNode = AddNumberRow("Pings transmitted per node:");
            this.mPingTimeout = AddNumberRow("Ping timeout (ms):");
            this.mPacketTimeToLive = AddNumberRow("Packet time to live:");
            this.mPacketTimeout = AddNumberRow("Packet timeout (ms):");
            this.mQueryAttempts = AddNumberRow("Query attempts:");
            this.mUseDialupConnection = AddCheckBoxRow("Use a dial-up connection");
            this.Text = "IP Network Browser Settings";
        }

        /// <summary>
        /// Gets or sets the delay between pings.
        /// </summary>
        public int DelayBetweenPings { get { return (int)mDelayBetweenPings.Value; } set { mDelayBetweenPings.Value = value; } }

        /// <summary>
        /// Gets or sets the pings transmitted per node.
        /// </summary>
        public int PingsTransmittedPerNode { get { return (int)mPingsTransmittedPerNode.Value; } set { mPingsTransmittedPerNode.Value = value; } }

        /// <summary>
        /// Gets or sets the ping timeout.
        /// </summary>
        public int PingTimeout { get { return (int)mPingTimeout.Value; } set { mPingTimeout.Value = value; } }

        /// <summary>
        /// Gets or sets the packet time to live.
        /// </summary>
        public int PacketTimeToLive { get { return (int)mPacketTimeToLive.Value; } set { mPacketTimeToLive.Value = value; } }

        /// <summary>
        /// Gets or sets the packet timeout.
        /// </summary>
        public int PacketTimeout { get { return (int)mPacketTimeout.Value; } set { mPacketTimeout.Value = value; } }

        /// <summary>
        /// Gets or sets the query attempts.
        /// </summary>
        public int QueryAttempts { get { return (int)mQueryAttempts.Value; } set { mQueryAttempts.Value = value; } }

        /// <summary>
        /// Gets or sets whether a dial-up connection is used.
        /// </summary>
        public bool UseDialupConnection { get { return mUseDialupConnection.Checked; } set { mUseDialupConnection.Checked = value; } }
    }
}
