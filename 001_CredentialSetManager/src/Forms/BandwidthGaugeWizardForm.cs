using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using CredentialSetManager.Helpers;
using SNMPV7Lib;

namespace CredentialSetManager.Forms
{
    /// <summary>
    /// The bandwidth gauge wizard: first the device and credentials, which the gauge validates over SNMP,
    /// then the interface/port, chosen from the interfaces the gauge discovers, with its transmit and
    /// receive speeds.
    /// </summary>
    internal class BandwidthGaugeWizardForm : DeviceAndCredentialsForm
    {
        private readonly int mTimeout;
        private readonly int mRetries;
        private readonly int mDefaultPollInterval;
        private BandwidthGauge mBandwidthGauge;
        private bool mWereUsed64BitCounters;

        private Label mMessageLabel;
        private TableLayoutPanel mInterfaceLayout;
        private ListView mInterfacesListView;
        private ImageList mStatusImageList;
        private NumericUpDown mTransmitSpeed;
        private NumericUpDown mReceiveSpeed;

        /// <summary>
        /// Edits the given tables in place; the SNMP queries use the timeout and retries, and the poll
        /// interval defaults to defaultPollInterval.
        /// </summary>
        public BandwidthGaugeWizardForm(DataTable ipTable, DataTable communityTable, DataTable communityRelationsTable,
            DataTable snmp3GroupsTable, DataTable snmp3PrivateTable, DataTable snmp3RelationsTable,
            int timeout, int retries, int defaultPollInterval)
            : base(ipTable, communityTable, communityRelationsTable, snmp3GroupsTable, snmp3PrivateTable, snmp3RelationsTable)
        {
            mTimeout = timeout;
            mRetries = retries;
            mDefaultPollInterval = defaultPollInterval;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.mMessageLabel = new Label { Text = TextConstant.HelpTextDeviceCredentials, AutoSize = true, MaximumSize = new Size(420, 0) };
            this.mInterfaceLayout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Visible = false };
            this.mStatusImageList = new ImageList();
            this.mStatusImageList.Images.Add(new Bitmap(16, 16));
            this.mStatusImageList.Images.Add(new Bitmap(16, 16));
            this.mInterfacesListView = new ListView { View = View.List, MultiSelect = false, HideSelection = false,
                SmallImageList = mStatusImageList, Size = new Size(400, 160) };
            this.mTransmitSpeed = new NumericUpDown { Maximum = 1000000000000m, Width = 150 };
            this.mReceiveSpeed = new NumericUpDown { Maximum = 1000000000000m, Width = 150 };
            this.mInterfacesListView.SelectedIndexChanged += OnInterfaceSelected;
            this.mInterfaceLayout.Controls.Add(mInterfacesListView);
            this.mInterfaceLayout.SetColumnSpan(mInterfacesListView, 2);
            this.mInterfaceLayout.Controls.AddRange(new Control[] { new Label { Text = "Transmit speed (bps):", AutoSize = true }, mTransmitSpeed,
                new Label { Text = "Receive speed (bps):", AutoSize = true }, mReceiveSpeed });
            this.mMainPanel.Controls.Remove(mButtonsPanel);
            this.mMainPanel.Controls.AddRange(new Control[] { mInterfaceLayout, mMessageLabel, mButtonsPanel });
            this.mOKButton.Text = "Next >";
            this.Text = TextConstant.HelpTitleDeviceCredentials;
        }

        /// <summary>
        /// On the first step validates the device, then stores the credentials and starts the interface
        /// discovery (a new SNMPv3 set is asked for first and dropped if the device refuses it); on the second
        /// step an interface must be chosen.
        /// </summary>
        protected override bool Accept()
        {
            if (mBandwidthGauge != null)
            {
                return mInterfacesListView.SelectedItems.Count > 0;
            }
            SNMPWrapper snmpWrapper = new SNMPWrapper();
            snmpWrapper.SNMPTimeout = mTimeout;
            snmpWrapper.SNMPRetries = (short)mRetries;
            SNMPVersionType version = GetSNMPVersionSelected();
            if (SNMP3CredentialsGroupName != String.Empty && GetOrAddSNMP3CredentialSet(SNMP3CredentialsGroupName) == 0)
            {
                return false;
            }
            V3SessionHandleClass sessionHandle = version == SNMPVersionType.SNMP3 ? SNMPWrapper.GetSessionHandle(GetSNMP3CredentialsSet()) : null;
            BandwidthGauge bandwidthGauge = new BandwidthGauge(DeviceName, CommunityString, (short)version, sessionHandle,
                snmpWrapper, mInterfacesListView, mMessageLabel, mDefaultPollInterval);
            if (!bandwidthGauge.ValidateDevice())
            {
                mSNMP3GroupsTable.RejectChanges();
                mSNMP3PrivateTable.RejectChanges();
                mMessageLabel.Text = "The device does not answer to SNMP with these credentials.";
                return false;
            }
            if (!base.Accept())
            {
                return false;
            }
            mBandwidthGauge = bandwidthGauge;
            mBandwidthGauge.OnFinishedEvent += OnDiscoveryFinished;
            mLayout.Visible = false;
            mInterfaceLayout.Visible = true;
            mOKButton.Text = "Finish";
            Text = TextConstant.HelpTitleInterfacePort;
            mBandwidthGauge.DiscoverInterfaces();
            return false;
        }

        private void OnDiscoveryFinished()
        {
            mMessageLabel.Text = TextConstant.HelpTextInterfacePort;
        }

        private void OnInterfaceSelected(object sender, EventArgs e)
        {
            if (mInterfacesListView.SelectedItems.Count > 0)
            {
                long speed = mBandwidthGauge.DiscoverInterfaceSpeed(mInterfacesListView.SelectedItems[0].Tag.ToString(), out mWereUsed64BitCounters);
                mTransmitSpeed.Value = speed;
                mReceiveSpeed.Value = speed;
            }
        }

        /// <summary>
        /// Gets the SNMP version the device answered to.
        /// </summary>
        public SNMPVersionType GetSNMPVersion()
        {
            return mBandwidthGauge.SNMPVersion;
        }

        /// <summary>
        /// Gets the device name or IP address.
        /// </summary>
        public string GetDeviceName()
        {
            return DeviceName;
        }

        /// <summary>
        /// Gets the community string.
        /// </summary>
        public string GetCommunityString()
        {
            return CommunityString;
        }

        /// <summary>
        /// Gets the SNMPv3 credential set name.
        /// </summary>
        public string GetSNMP3CredentialsGroupName()
        {
            return SNMP3CredentialsGroupName;
        }

        /// <summary>
        /// Gets the private data of the chosen SNMPv3 credential set.
        /// </summary>
        public SNMP3PrivateData GetSNMP3CredentialsSet()
        {
            SNMP3PrivateData data = new SNMP3PrivateData();
            data.CredentialsSetName = SNMP3CredentialsGroupName;
            foreach (DataRow row in mDatabaseHelper.GetSNMP3PrivateData(data.CredentialsSetName, mSNMP3GroupsTable, mSNMP3PrivateTable))
            {
                data.UserName = (string)row[CredentialsSetColumns.UserName];
                data.ContextName = (string)row[CredentialsSetColumns.ContextName];
                data.AuthenticationPassword = (string)row[CredentialsSetColumns.AuthenticationPassword];
                data.AuthenticationType = (AuthenticationTypes)Enum.Parse(typeof(AuthenticationTypes), (string)row[CredentialsSetColumns.AuthenticationType]);
                data.AuthenticationKey = (string)row[CredentialsSetColumns.AuthenticationKey];
                data.PrivacyPassword = (string)row[CredentialsSetColumns.PrivacyPassword];
                data.PrivacyType = (PrivacyTypes)Enum.Parse(typeof(PrivacyTypes), (string)row[CredentialsSetColumns.PrivacyType]);
                data.PrivacyKey = (string)row[CredentialsSetColumns.PrivacyKey];
            }
            return data;
        }

        /// <summary>
        /// Gets the chosen interface: ifIndex, description, transmit and receive speeds (bps), poll interval
        /// (s), sysName of the device and whether 64-bit counters answer.
        /// </summary>
        public string[] GetSelectedInterfase()
        {
            ListViewItem item = mInterfacesListView.SelectedItems[0];
            SelectedInterface selected = mBandwidthGauge.CurrentInterface;
            return new string[] { item.Tag.ToString(), item.Text, mTransmitSpeed.Value.ToString(), mReceiveSpeed.Value.ToString(),
                selected.PollInterval.ToString(), selected.SysName, mWereUsed64BitCounters.ToString() };
        }
    }
}
