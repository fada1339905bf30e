using System.Data;
using System.Windows.Forms;

using CredentialSetManager.Helpers;

namespace CredentialSetManager.Forms
{
    /// <summary>
    /// Asks for the device and credentials of a new SNMP MIB variable to monitor. Ignore keeps the device
    /// but not the credential edits.
    /// </summary>
    internal class AddNewSnmpMibVariableForm : DeviceAndCredentialsForm
    {
        /// <summary>
        /// Shows the devices of the table and edits the given tables in place.
        /// </summary>
        public AddNewSnmpMibVariableForm(DataTable ipTable, DataTable communityTable, DataTable communityRelationsTable,
            DataTable snmp3GroupsTable, DataTable snmp3PrivateTable, DataTable snmp3RelationsTable)
            : base(ipTable, communityTable, communityRelationsTable, snmp3GroupsTable, snmp3PrivateTable, snmp3RelationsTable)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.mStoreCheckBox.Visible = false;
            this.AddButton("Don't Save Credentials", DialogResult.Ignore);
            this.Text = "Monitor New SNMP MIB Variable";
        }

        /// <summary>
        /// Gets the SNMP version.
        /// </summary>
        public SNMPVersionType SNMPVersion
        {
            get { return GetSNMPVersionSelected(); }
        }

        /// <summary>
        /// Gets the SNMPv3 credential set name.
        /// </summary>
        public string SNMPv3CredentialSetName
        {
            get { return SNMP3CredentialsGroupName; }
        }
    }
}
