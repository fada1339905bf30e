using System;
using System.Data;
using System.Windows.Forms;

using CredentialSetManager.Helpers;

namespace CredentialSetManager.Forms
{
    /// <summary>
    /// Asks for a device and the SNMP version and credential to reach it with. On OK whatever is missing of
    /// the device, the credential and their relation is added to the tables, and the choice is recorded as
    /// the last one used.
    /// </summary>
    internal class DeviceAndCredentialsForm : Form
    {
        protected readonly DatabaseHelper mDatabaseHelper = new DatabaseHelper();
        protected readonly DataTable mIPTable;
        protected readonly DataTable mCommunityTable;
        protected readonly DataTable mCommunityRelationsTable;
        protected readonly DataTable mSNMP3GroupsTable;
        protected readonly DataTable mSNMP3PrivateTable;
        protected readonly DataTable mSNMP3RelationsTable;

        protected FlowLayoutPanel mMainPanel;
        protected TableLayoutPanel mLayout;
        protected FlowLayoutPanel mVersionPanel;
        protected FlowLayoutPanel mButtonsPanel;
        protected CheckBox mStoreCheckBox;
        protected Button mOKButton;
        private Label mDescriptionLabel;
        private Label mCredentialLabel;
        private ComboBox mDeviceComboBox;
        private ComboBox mCredentialComboBox;
        private RadioButton mSNMP1RadioButton;
        private RadioButton mSNMP2RadioButton;
        private RadioButton mSNMP3RadioButton;
        private Button mCancelButton;

        /// <summary>
        /// Shows the devices of the table and edits the given tables in place.
        /// </summary>
        public DeviceAndCredentialsForm(DataTable ipTable, DataTable communityTable, DataTable communityRelationsTable,
            DataTable snmp3GroupsTable, DataTable snmp3PrivateTable, DataTable snmp3RelationsTable)
        {
            mIPTable = ipTable;
            mCommunityTable = communityTable;
            mCommunityRelationsTable = communityRelationsTable;
            mSNMP3GroupsTable = snmp3GroupsTable;
            mSNMP3PrivateTable = snmp3PrivateTable;
            mSNMP3RelationsTable = snmp3RelationsTable;
            InitializeComponent();
            foreach (DataRow row in ipTable.Rows)
            {
                mDeviceComboBox.Items.Add((string)row[DevicesColumns.IP] != String.Empty ? row[DevicesColumns.IP] : row[DevicesColumns.DeviceName]);
            }
            OnVersionChanged(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.mMainPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill };
            this.mLayout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
            this.mButtonsPanel = new FlowLayoutPanel { AutoSize = true };
            this.mDescriptionLabel = new Label { Text = "Device name or IP address:", AutoSize = true };
            this.mCredentialLabel = new Label { AutoSize = true };
            this.mDeviceComboBox = new ComboBox { Width = 220 };
            this.mCredentialComboBox = new ComboBox { Width = 220 };
            this.mVersionPanel = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            this.mSNMP1RadioButton = new RadioButton { Text = "SNMP v1", AutoSize = true, Checked = true };
            this.mSNMP2RadioButton = new RadioButton { Text = "SNMP v2c", AutoSize = true };
            this.mSNMP3RadioButton = new RadioButton { Text = "SNMP v3", AutoSize = true };
            this.mStoreCheckBox = new CheckBox { Text = "Store the credentials", AutoSize = true, Checked = true };
            this.mOKButton = AddButton("OK", DialogResult.OK);
            this.mCancelButton = AddButton("Cancel", DialogResult.Cancel);
            this.mSNMP1RadioButton.CheckedChanged += OnVersionChanged;
            this.mSNMP2RadioButton.CheckedChanged += OnVersionChanged;
            this.mSNMP3RadioButton.CheckedChanged += OnVersionChanged;
            this.mVersionPanel.Controls.AddRange(new Control[] { mSNMP1RadioButton, mSNMP2RadioButton, mSNMP3RadioButton });
            this.mLayout.Controls.AddRange(new Control[] { mDescriptionLabel, mDeviceComboBox, new Label { Text = "SNMP version:", AutoSize = true },
                mVersionPanel, mCredentialLabel, mCredentialComboBox, new Label(), mStoreCheckBox });
            this.mMainPanel.Controls.Add(mLayout);
            this.mMainPanel.Controls.Add(mButtonsPanel);
            this.Controls.Add(mMainPanel);
            this.AcceptButton = mOKButton;
            this.CancelButton = mCancelButton;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SNMP Credentials";
        }

        /// <summary>
        /// Adds a labelled row.
        /// </summary>
        protected void AddRow(string text, Control control)
        {
            mLayout.Controls.Add(new Label { Text = text, AutoSize = true });
            mLayout.Controls.Add(control);
        }

        /// <summary>
        /// Adds a button that ends the dialog with the given result once Accept agrees (Cancel always ends it).
        /// </summary>
        protected Button AddButton(string text, DialogResult result)
        {
            Button button = new Button { Text = text, AutoSize = true };
            if (result == DialogResult.Cancel)
            {
                button.DialogResult = result;
            }
            else
            {
                button.Click += delegate
                {
                    if (Accept())
                    {
                        DialogResult = result;
                    }
                };
            }
            mButtonsPanel.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Gets or sets the device name or IP address.
        /// </summary>
        public string DeviceName
        {
            get { return mDeviceComboBox.Text.Trim(); }
            set { mDeviceComboBox.Text = value; }
        }

        /// <summary>
        /// Gets the community string, empty for SNMPv3.
        /// </summary>
        public string CommunityString
        {
            get { return GetSNMPVersionSelected() == SNMPVersionType.SNMP3 ? String.Empty : mCredentialComboBox.Text.Trim(); }
        }

        /// <summary>
        /// Gets the SNMPv3 credential set name, empty for the other versions.
        /// </summary>
        public string SNMP3CredentialsGroupName
        {
            get { return GetSNMPVersionSelected() == SNMPVersionType.SNMP3 ? mCredentialComboBox.Text.Trim() : String.Empty; }
        }

        /// <summary>
        /// Gets whether the user wants the credentials stored.
        /// </summary>
        public bool ShouldStoreCredentials
        {
            get { return mStoreCheckBox.Checked; }
        }

        /// <summary>
        /// Sets the text that describes the device.
        /// </summary>
        public void SetDeviceDescription(string description)
        {
            mDescriptionLabel.Text = description;
        }

        /// <summary>
        /// Sets the title.
        /// </summary>
        public void SetTitle(string title)
        {
            Text = title;
        }

        /// <summary>
        /// Selects SNMP version 1, 2 or 3; any other number keeps the selection.
        /// </summary>
        public void ClickSNMPVersionTypeRadioButton(int version)
        {
            RadioButton[] buttons = { mSNMP1RadioButton, mSNMP2RadioButton, mSNMP3RadioButton };
            if (version >= 1 && version <= 3)
            {
                buttons[version - 1].Checked = true;
            }
        }

        /// <summary>
        /// Fixes the device and prefills the version and credential, so only the credential is edited; the
        /// credentials are always stored, so the store check box is hidden.
        /// </summary>
        public void ApplyModifyWindowOnly(string device, string credentials, int version)
        {
            DeviceName = device;
            mDeviceComboBox.Enabled = false;
            mStoreCheckBox.Visible = false;
            ClickSNMPVersionTypeRadioButton(version);
            mCredentialComboBox.Text = credentials;
        }

        /// <summary>
        /// Gets the selected SNMP version, NoSNMP when none is.
        /// </summary>
        public SNMPVersionType GetSNMPVersionSelected()
        {
            return mSNMP3RadioButton.Checked ? SNMPVersionType.SNMP3 : mSNMP2RadioButton.Checked ? SNMPVersionType.SNMP2 :
                mSNMP1RadioButton.Checked ? SNMPVersionType.SNMP1 : SNMPVersionType.NoSNMP;
        }

        private void OnVersionChanged(object sender, EventArgs e)
        {
            bool snmp3 = GetSNMPVersionSelected() == SNMPVersionType.SNMP3;
            mCredentialLabel.Text = snmp3 ? "SNMPv3 credential set:" : "Community string:";
            mCredentialComboBox.Items.Clear();
            foreach (DataRow row in (snmp3 ? mSNMP3GroupsTable : mCommunityTable).Rows)
            {
                mCredentialComboBox.Items.Add(row[1]);
            }
        }

        /// <summary>
        /// Adds what is missing of the device, the credential and their relation to the tables (a new SNMPv3
        /// set asks for its private data) and records them as the last used; false keeps the dialog open.
        /// </summary>
        protected virtual bool Accept()
        {
            string device = DeviceName;
            string credential = mCredentialComboBox.Text.Trim();
            SNMPVersionType version = GetSNMPVersionSelected();
            if (device == String.Empty || (credential == String.Empty && version != SNMPVersionType.NoSNMP))
            {
                return false;
            }
            int deviceKey = mDatabaseHelper.GetDeviceIndexByName(device, mIPTable);
            if (deviceKey == 0)
            {
                deviceKey = mDatabaseHelper.AddDevice(device, mIPTable);
            }
            if (version == SNMPVersionType.SNMP3)
            {
                int setKey = GetOrAddSNMP3CredentialSet(credential);
                if (setKey == 0)
                {
                    return false;
                }
                mDatabaseHelper.AssociateExistingDeviceAndSNMP3CredentialSet(deviceKey, setKey, mSNMP3RelationsTable);
            }
            else if (version != SNMPVersionType.NoSNMP)
            {
                int communityKey = mDatabaseHelper.GetCommunityIndexByName(credential, mCommunityTable);
                if (communityKey == 0)
                {
                    communityKey = mDatabaseHelper.AddCommunityString(credential, mCommunityTable);
                }
                mDatabaseHelper.AssociateExistingDeviceAndCommunityString(deviceKey, communityKey, mCommunityRelationsTable);
            }
            new DeviceAndCredentialsRecentlies().Store(device, version, credential);
            return true;
        }

        /// <summary>
        /// The key of the SNMPv3 set of that name; a new set's private data is asked for first, and 0 means
        /// the user refused it.
        /// </summary>
        protected int GetOrAddSNMP3CredentialSet(string name)
        {
            int setKey = mDatabaseHelper.GetSNMP3GroupIndexByName(name, mSNMP3GroupsTable);
            return setKey != 0 ? setKey : AddPrivateData.AddCredentialSet(name, mDatabaseHelper, mSNMP3GroupsTable, mSNMP3PrivateTable);
        }
    }
}
