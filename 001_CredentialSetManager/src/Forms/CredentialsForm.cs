/*
 * Edits the device, community string, SNMPv3 set and relation tables in place while a credentials
 * dialog is shown. Community strings and SNMPv3 set names share one checked list and one name
 * space. Selecting a device checks the credentials related to it. Checking or unchecking an entry
 * then adds or removes relation rows for that device, while mShowingDevice stops the form's own
 * refresh from writing relations. Subclasses can hide the devices and append rows through the
 * protected helpers, then read the chosen names back from CredentialNames.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using CredentialSetManager.Helpers;

namespace CredentialSetManager.Forms
{
    /// <summary>
    /// The credentials manager: adds and removes community strings and SNMPv3 credential sets, adds devices,
    /// and checks the credentials the selected device uses. It edits the given tables in place.
    /// </summary>
    internal class CredentialsForm : Form
    {
        protected DatabaseHelper mDatabaseHelper = new DatabaseHelper();
        /// <summary>
        /// Set only when a credential is added or removed. Changes to relations never set it.
        /// </summary>
        protected bool mNewCredentialsPresent;
        private readonly DataTable mIPTable;
        private readonly DataTable mCommunityTable;
        private readonly DataTable mSNMP3GroupsTable;
        private readonly DataTable mSNMP3RelationsTable;
        private readonly DataTable mCommunityRelationsTable;
        private readonly DataTable mSNMP3PrivateTable;
        /// <summary>
        /// True only while OnDeviceSelected updates check marks, so OnCredentialChecked ignores
        /// those events.
        /// </summary>
        private bool mShowingDevice;

        protected TableLayoutPanel mLayout;
        private FlowLayoutPanel mMainPanel;
        private Label mDevicesLabel;
        private ListBox mDevicesListBox;
        private Button mAddDeviceButton;
        private CheckedListBox mCredentialsListBox;
        private TextBox mNameTextBox;
        private FlowLayoutPanel mEditPanel;
        private FlowLayoutPanel mButtonsPanel;
        private Button mOKButton;
        private Button mCancelButton;

        /// <summary>
        /// Shows the devices and credentials of the tables.
        /// </summary>
        public CredentialsForm(DataTable ipTable, DataTable communityTable, DataTable snmp3GroupsTable,
            DataTable snmp3RelationsTable, DataTable communityRelationsTable, DataTable snmp3PrivateTable)
        {
            mIPTable = ipTable;
            mCommunityTable = communityTable;
            mSNMP3GroupsTable = snmp3GroupsTable;
            mSNMP3RelationsTable = snmp3RelationsTable;
            mCommunityRelationsTable = communityRelationsTable;
            mSNMP3PrivateTable = snmp3PrivateTable;
            InitializeComponent();
            foreach (DataRow row in ipTable.Rows)
            {
                // A device is listed by its IP, or by its DeviceName when the IP is an empty
                // string. Later lookups pass this listed text to GetDeviceIndexByName. The IP cell
                // is expected to hold a string.
                mDevicesListBox.Items.Add((string)row[DevicesColumns.IP] != String.Empty ? row[DevicesColumns.IP] : row[DevicesColumns.DeviceName]);
            }
            // Community strings come first, then set names. Later code tells them apart only by
            // whether the community lookup returns a nonzero key.
            foreach (DataRow row in communityTable.Rows)
            {
                mCredentialsListBox.Items.Add(row[CommunityStringsColumns.CommunityString]);
            }
            foreach (DataRow row in snmp3GroupsTable.Rows)
            {
                mCredentialsListBox.Items.Add(row[CredentialsSetNameColumns.CredentialSetName]);
            }
        }

        /// <summary>
        /// The first six controls fill three grid rows: two header labels, the two lists, then a
        /// blank label beside the edit panel. AddRow appends any further rows below these.
        /// </summary>
        private void InitializeComponent()
        {
            this.mMainPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill };
            this.mLayout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
            this.mDevicesLabel = new Label { Text = "Devices:", AutoSize = true };
            this.mDevicesListBox = new ListBox { Width = 200, Height = 160 };
            this.mCredentialsListBox = new CheckedListBox { Width = 200, Height = 160 };
            this.mNameTextBox = new TextBox { Width = 200 };
            this.mEditPanel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            this.mButtonsPanel = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
            this.mAddDeviceButton = new Button { Text = "Add Device", AutoSize = true };
            this.mOKButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            this.mCancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button addCommunityButton = new Button { Text = "Add Community", AutoSize = true };
            Button addSetButton = new Button { Text = "Add SNMPv3 Set...", AutoSize = true };
            Button removeButton = new Button { Text = "Remove Credential", AutoSize = true };
            this.mAddDeviceButton.Click += OnAddDevice;
            addCommunityButton.Click += OnAddCommunity;
            addSetButton.Click += OnAddSet;
            removeButton.Click += OnRemove;
            this.mDevicesListBox.SelectedIndexChanged += OnDeviceSelected;
            this.mCredentialsListBox.ItemCheck += OnCredentialChecked;
            this.mEditPanel.Controls.AddRange(new Control[] { mNameTextBox, mAddDeviceButton, addCommunityButton, addSetButton, removeButton });
            this.mButtonsPanel.Controls.AddRange(new Control[] { mOKButton, mCancelButton });
            this.mLayout.Controls.AddRange(new Control[] { mDevicesLabel, new Label { Text = "Credentials:", AutoSize = true },
                mDevicesListBox, mCredentialsListBox, new Label(), mEditPanel });
            this.mMainPanel.Controls.AddRange(new Control[] { mLayout, mButtonsPanel });
            this.Controls.Add(mMainPanel);
            this.AcceptButton = mOKButton;
            this.CancelButton = mCancelButton;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Credentials Manager";
        }

        /// <summary>
        /// Hides the devices, so the checks mark the chosen credentials only.
        /// </summary>
        protected void HideDevices()
        {
            // With the list hidden, no device is ever selected, so OnCredentialChecked returns at
            // once and checks only mark names for CredentialNames.
            mDevicesLabel.Visible = false;
            mDevicesListBox.Visible = false;
            mAddDeviceButton.Visible = false;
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
        /// Adds a labelled number row.
        /// </summary>
        protected NumericUpDown AddNumberRow(string text)
        {
            // The minimum stays at its default, so only non-negative whole values up to
            // int.MaxValue can be entered.
            NumericUpDown number = new NumericUpDown { Maximum = int.MaxValue, Width = 100 };
            AddRow(text, number);
            return number;
        }

        /// <summary>
        /// Adds a check box row.
        /// </summary>
        protected CheckBox AddCheckBoxRow(string text)
        {
            CheckBox checkBox = new CheckBox { Text = text, AutoSize = true };
            // The empty label fills the left column so the check box lands in the control column.
            AddRow(String.Empty, checkBox);
            return checkBox;
        }

        /// <summary>
        /// Gets or sets the names of the checked credentials.
        /// </summary>
        public List<string> CredentialNames
        {
            get
            {
                // Returns the item text of the checked entries in list order.
                List<string> names = new List<string>();
                foreach (object name in mCredentialsListBox.CheckedItems)
                {
                    names.Add(name.ToString());
                }
                return names;
            }
            set
            {
                // Only checks entries and never unchecks them. A name missing from the list is
                // appended, and Items.Add returns its new index, which then gets checked.
                // SetItemChecked raises ItemCheck, so while a device is selected this also writes
                // relations.
                foreach (string name in value)
                {
                    int index = mCredentialsListBox.Items.IndexOf(name);
                    mCredentialsListBox.SetItemChecked(index < 0 ? mCredentialsListBox.Items.Add(name) : index, true);
                }
            }
        }

        /// <summary>
        /// Gets whether credentials were added or removed.
        /// </summary>
        public bool NewCredentialsPresent
        {
            get { return mNewCredentialsPresent; }
        }

        /// <summary>
        /// Gets the devices.
        /// </summary>
        public DataTable IPs { get { return mIPTable; } }

        /// <summary>
        /// Gets the community strings.
        /// </summary>
        public DataTable CommunitySet { get { return mCommunityTable; } }

        /// <summary>
        /// Gets the relations between devices and community strings.
        /// </summary>
        public DataTable CommunityRelationsSet { get { return mCommunityRelationsTable; } }

        /// <summary>
        /// Gets the SNMPv3 credential set names.
        /// </summary>
        public DataTable SNMP3GroupsSet { get { return mSNMP3GroupsTable; } }

        /// <summary>
        /// Gets the SNMPv3 private data.
        /// </summary>
        public DataTable SNMP3PrivateSet { get { return mSNMP3PrivateTable; } }

        /// <summary>
        /// Gets the relations between devices and SNMPv3 credential sets.
        /// </summary>
        public DataTable SNMP3RelationsSet { get { return mSNMP3RelationsTable; } }

        /// <summary>
        /// Returns the trimmed text only if it is not empty and is not already used as a community
        /// string or an SNMPv3 set name; otherwise it returns null. One name space is needed
        /// because the mixed list identifies credentials by name alone.
        /// </summary>
        private string NewName()
        {
            string name = mNameTextBox.Text.Trim();
            if (name == String.Empty || mDatabaseHelper.IsCommunityPresent(name, mCommunityTable) ||
                mDatabaseHelper.IsSNMP3CredentialNamePresent(name, mSNMP3GroupsTable))
            {
                return null;
            }
            return name;
        }

        private void OnAddDevice(object sender, EventArgs e)
        {
            // Device names are checked only against the device table, not against credential
            // names.
            string name = mNameTextBox.Text.Trim();
            if (name != String.Empty && !mDatabaseHelper.IsDevicePresent(name, mIPTable))
            {
                mDatabaseHelper.AddDevice(name, mIPTable);
                mDevicesListBox.Items.Add(name);
            }
        }

        private void OnAddCommunity(object sender, EventArgs e)
        {
            string name = NewName();
            if (name != null)
            {
                mDatabaseHelper.AddCommunityString(name, mCommunityTable);
                mCredentialsListBox.Items.Add(name);
                mNewCredentialsPresent = true;
            }
        }

        private void OnAddSet(object sender, EventArgs e)
        {
            string name = NewName();
            // Short-circuit: the dialog opens only for a valid new name, and the list changes only
            // when a set was really added.
            if (name != null && AddPrivateData.AddCredentialSet(name, mDatabaseHelper, mSNMP3GroupsTable, mSNMP3PrivateTable) != 0)
            {
                mCredentialsListBox.Items.Add(name);
                mNewCredentialsPresent = true;
            }
        }

        private void OnRemove(object sender, EventArgs e)
        {
            object name = mCredentialsListBox.SelectedItem;
            // Community removal is tried first, and the SNMPv3 removal runs only if it returns
            // false. Each removal is given its relations table. The list entry is dropped only
            // when one of them succeeds.
            if (name != null && (mDatabaseHelper.RemoveCommunityString(name.ToString(), mCommunityTable, mCommunityRelationsTable) ||
                mDatabaseHelper.RemoveSNMP3CredentialSet(name.ToString(), mSNMP3GroupsTable, mSNMP3PrivateTable, mSNMP3RelationsTable)))
            {
                mCredentialsListBox.Items.Remove(name);
                mNewCredentialsPresent = true;
            }
        }

        private void OnDeviceSelected(object sender, EventArgs e)
        {
            // Without this flag, each SetItemChecked below would fire OnCredentialChecked and
            // write the same relations back.
            mShowingDevice = true;
            for (int i = 0; i < mCredentialsListBox.Items.Count; i++)
            {
                // An entry is checked exactly when at least one relation row links it to the
                // selected device.
                mCredentialsListBox.SetItemChecked(i, FindRelations(mCredentialsListBox.Items[i].ToString()).Length > 0);
            }
            mShowingDevice = false;
        }

        private void OnCredentialChecked(object sender, ItemCheckEventArgs e)
        {
            // Also returns when no device is selected, which is always the case after HideDevices.
            if (mShowingDevice || mDevicesListBox.SelectedItem == null)
            {
                return;
            }
            string name = mCredentialsListBox.Items[e.Index].ToString();
            int deviceKey = mDatabaseHelper.GetDeviceIndexByName(mDevicesListBox.SelectedItem.ToString(), mIPTable);
            int communityKey = mDatabaseHelper.GetCommunityIndexByName(name, mCommunityTable);
            // ItemCheck fires before the change, so NewValue is the state being applied.
            // Unchecking removes every matching relation row from whichever table holds it.
            if (e.NewValue != CheckState.Checked)
            {
                foreach (DataRow row in FindRelations(name))
                {
                    row.Table.Rows.Remove(row);
                }
            }
            else if (communityKey != 0)
            {
                mDatabaseHelper.AssociateExistingDeviceAndCommunityString(deviceKey, communityKey, mCommunityRelationsTable);
            }
            else
            {
                mDatabaseHelper.AssociateExistingDeviceAndSNMP3CredentialSet(deviceKey,
                    mDatabaseHelper.GetSNMP3GroupIndexByName(name, mSNMP3GroupsTable), mSNMP3RelationsTable);
            }
        }

        /// <summary>
        /// Requires a selected device. Example: device key 3 and community key 7 give the filter
        /// "IPKey=3 AND CommunityKey=7" on the community relations. A community key of 0 switches
        /// the search to the SNMPv3 relations table.
        /// </summary>
        private DataRow[] FindRelations(string name)
        {
            int deviceKey = mDatabaseHelper.GetDeviceIndexByName(mDevicesListBox.SelectedItem.ToString(), mIPTable);
            int communityKey = mDatabaseHelper.GetCommunityIndexByName(name, mCommunityTable);
            return communityKey != 0 ?
                mCommunityRelationsTable.Select(String.Format("IPKey={0} AND CommunityKey={1}", deviceKey, communityKey)) :
                mSNMP3RelationsTable.Select(String.Format("IPKey={0} AND SNMP3CredentialKey={1}", deviceKey,
                    mDatabaseHelper.GetSNMP3GroupIndexByName(name, mSNMP3GroupsTable)));
        }
    }
}
