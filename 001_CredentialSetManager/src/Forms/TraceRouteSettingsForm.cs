using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace CredentialSetManager.Forms
{
    /// <summary>
    /// The trace route settings: timeouts, hops, sounds, the DNS cache, the credentials for SNMP discovery and
    /// the fields shown; two buttons clear the DNS and trace caches of the trace route database.
    /// </summary>
    internal class TraceRouteSettingsForm : CredentialsForm
    {
        private readonly string mDBConnectionString;
        private readonly string mClearDnsCacheSql;
        private readonly string mClearTraceCacheSql;

        private CheckBox mEnableSNMPDiscovery;
        private NumericUpDown mICMPTimeout;
        private NumericUpDown mSNMPTimeout;
        private NumericUpDown mSNMPRetries;
        private NumericUpDown mMaximumNumberOfHops;
        private CheckBox mPlaySoundsDuringTrace;
        private NumericUpDown mCacheDNSInformationForNDays;
        private ListBox mAvailableFieldsListBox;
        private ListBox mSelectedFieldsListBox;

        /// <summary>
        /// Edits the given tables in place through the database helper; the cache commands run on the
        /// trace route database.
        /// </summary>
        public TraceRouteSettingsForm(DatabaseHelper databaseHelper, DataTable ipTable, DataTable communityTable, DataTable snmp3GroupsTable,
            DataTable snmp3PrivateTable, DataTable communityRelationsTable, DataTable snmp3RelationsTable,
            string dbConnectionString, string clearDnsCacheSql, string clearTraceCacheSql)
            : base(ipTable, communityTable, snmp3GroupsTable, snmp3RelationsTable, communityRelationsTable, snmp3PrivateTable)
        {
            mDatabaseHelper = databaseHelper;
            mDBConnectionString = dbConnectionString;
            mClearDnsCacheSql = clearDnsCacheSql;
            mClearTraceCacheSql = clearTraceCacheSql;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.HideDevices();
            this.mEnableSNMPDiscovery = AddCheckBoxRow("Enable SNMP discovery");
            this.mICMPTimeout = AddNumberRow("ICMP timeout (ms):");
            this.mSNMPTimeout = AddNumberRow("SNMP timeout (ms):");
            this.mSNMPRetries = AddNumberRow("SNMP retries:");
            this.mMaximumNumberOfHops = AddNumberRow("Maximum number of hops:");
            this.mPlaySoundsDuringTrace = AddCheckBoxRow("Play sounds during the trace");
            this.mCacheDNSInformationForNDays = AddNumberRow("Cache DNS information (days):");
            this.mAvailableFieldsListBox = new ListBox { Width = 200, Height = 100 };
            this.mSelectedFieldsListBox = new ListBox { Width = 200, Height = 100 };
            this.mLayout.Controls.AddRange(new Control[] { new Label { Text = "Available fields:", AutoSize = true },
                new Label { Text = "Selected fields:", AutoSize = true }, mAvailableFieldsListBox, mSelectedFieldsListBox });
            Button selectButton = new Button { Text = "Select >", AutoSize = true };
            Button unselectButton = new Button { Text = "< Unselect", AutoSize = true };
            Button clearDnsButton = new Button { Text = "Clear DNS Cache", AutoSize = true, Enabled = !String.IsNullOrEmpty(mDBConnectionString) };
            Button clearTraceButton = new Button { Text = "Clear Trace Cache", AutoSize = true, Enabled = clearDnsButton.Enabled };
            selectButton.Click += delegate { MoveField(mAvailableFieldsListBox, mSelectedFieldsListBox); };
            unselectButton.Click += delegate { MoveField(mSelectedFieldsListBox, mAvailableFieldsListBox); };
            clearDnsButton.Click += delegate { ExecuteOnTraceRouteDatabase(mClearDnsCacheSql); };
            clearTraceButton.Click += delegate { ExecuteOnTraceRouteDatabase(mClearTraceCacheSql); };
            this.mLayout.Controls.AddRange(new Control[] { selectButton, unselectButton, clearDnsButton, clearTraceButton });
            this.Text = "Trace Route Settings";
        }

        private static void MoveField(ListBox from, ListBox to)
        {
            if (from.SelectedItem != null)
            {
                to.Items.Add(from.SelectedItem);
                from.Items.Remove(from.SelectedItem);
            }
        }

        private void ExecuteOnTraceRouteDatabase(string sql)
        {
            OleDbConnection connection = new OleDbConnection(mDBConnectionString);
            try
            {
                connection.Open();
                new OleDbCommand(sql, connection).ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, Text);
            }
            finally
            {
                connection.Close();
            }
        }

        private static List<string> GetItems(ListBox listBox)
        {
            List<string> items = new List<string>();
            foreach (object item in listBox.Items)
            {
                items.Add(item.ToString());
            }
            return items;
        }

        private static void SetItems(ListBox listBox, List<string> items)
        {
            listBox.Items.Clear();
            listBox.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// Gets or sets whether SNMP discovery is enabled.
        /// </summary>
        public bool EnableSNMPDiscovery { get { return mEnableSNMPDiscovery.Checked; } set { mEnableSNMPDiscovery.Checked = value; } }

        /// <summary>
        /// Gets or sets the ICMP timeout.
        /// </summary>
        public int ICMPTimeout { get { return (int)mICMPTimeout.Value; } set { mICMPTimeout.Value = value; } }

        /// <summary>
        /// Gets or sets the SNMP timeout.
        /// </summary>
        public int SNMPTimeout { get { return (int)mSNMPTimeout.Value; } set { mSNMPTimeout.Value = value; } }

        /// <summary>
        /// Gets or sets the SNMP retries.
        /// </summary>
        public int SNMPRetries { get { return (int)mSNMPRetries.Value; } set { mSNMPRetries.Value = value; } }

        /// <summary>
        /// Gets or sets the maximum number of hops.
        /// </summary>
        public int MaximumNumberOfHops { get { return (int)mMaximumNumberOfHops.Value; } set { mMaximumNumberOfHops.Value = value; } }

        /// <summary>
        /// Gets or sets whether sounds are played during the trace.
        /// </summary>
        public bool PlaySoundsDuringTrace { get { return mPlaySoundsDuringTrace.Checked; } set { mPlaySoundsDuringTrace.Checked = value; } }

        /// <summary>
        /// Gets or sets how many days DNS information is cached.
        /// </summary>
        public int CacheDNSInformationForNDays { get { return (int)mCacheDNSInformationForNDays.Value; } set { mCacheDNSInformationForNDays.Value = value; } }

        /// <summary>
        /// Gets or sets the fields that can be selected.
        /// </summary>
        public List<string> AvailableFields { get { return GetItems(mAvailableFieldsListBox); } set { SetItems(mAvailableFieldsListBox, value); } }

        /// <summary>
        /// Gets or sets the selected fields.
        /// </summary>
        public List<string> SelectedFields { get { return GetItems(mSelectedFieldsListBox); } set { SetItems(mSelectedFieldsListBox, value); } }
    }
}
