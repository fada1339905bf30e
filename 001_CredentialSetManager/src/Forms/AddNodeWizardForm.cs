using System.Data;
using System.Windows.Forms;

using CredentialSetManager.Helpers;

namespace CredentialSetManager.Forms
{
    /// <summary>
    /// Adds a node: a device, reached with SNMP credentials or without SNMP, and whether its IP address is
    /// dynamic. Ignore keeps the device but not the credential edits.
    /// </summary>
    internal class AddNodeWizardForm : DeviceAndCredentialsForm
    {
        private RadioButton mNoSNMPRadioButton;
        private CheckBox mDynamicIPCheckBox;

        /// <summary>
        /// Shows the devices of the table and edits the given tables in place.
        /// </summary>
        public AddNodeWizardForm(DataTable ipTable, DataTable communityTable, DataTable communityRelationsTable,
            DataTable snmp3GroupsTable, DataTable snmp3PrivateTable, DataTable snmp3RelationsTable)
            : base(ipTable, communityTable, communityRelationsTable, snmp3GroupsTable, snmp3PrivateTable, snmp3RelationsTable)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.mNoSNMPRadioButton = new RadioButton { Text = "No SNMP", AutoSize = true };
            this.mDynamicIPCheckBox = new CheckBox { Text = "The device uses a dynamic IP address", AutoSize = true };
            this.mVersionPanel.Controls.Add(mNoSNMPRadioButton);
            this.mStoreCheckBox.Visible = false;
            this.AddRow(string.Empty, mDynamicIPCheckBox);
            this.AddButton("Don't Save Credentials", DialogResult.Ignore);
            this.Text = "Add Node";
        }

        /// <summary>
        /// Gets the SNMP version, NoSNMP for a device without SNMP.
        /// </summary>
        public SNMPVersionType GetSNMPVersion()
        {
            return GetSNMPVersionSelected();
        }

        /// <summary>
        /// Gets the SNMPv3 credential set name.
        /// </summary>
        public string SNMP3CredentialSetName
        {
            get { return SNMP3CredentialsGroupName; }
        }

        /// <summary>
        /// Gets whether the device uses a dynamic IP address.
        /// </summary>
        public bool IfUsesDynamicIPAddress
        {
            get { return mDynamicIPCheckBox.Checked; }
        }
    }
}
