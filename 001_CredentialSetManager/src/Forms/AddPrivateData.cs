/*
 * Collects the private data of one SNMPv3 credential set in a modal dialog and stores it through
 * DatabaseHelper. The constructor builds a two-column grid of labels and inputs, and the type
 * combo boxes are filled from the AuthenticationTypes and PrivacyTypes enums. AddCredentialSet
 * shows the dialog, reads PrivateData only after OK, then adds the group row before the private
 * data row.
 */
using System;
using System.Data;
using System.Windows.Forms;

using CredentialSetManager.Helpers;

namespace CredentialSetManager.Forms
{
    /// <summary>
    /// Asks for the private data of an SNMPv3 credential set: user, context, and the authentication and
    /// privacy passwords, types and keys.
    /// </summary>
    internal class AddPrivateData : Form
    {
        private TableLayoutPanel mLayout;
        private TextBox mUserNameTextBox;
        private TextBox mContextNameTextBox;
        private TextBox mAuthenticationPasswordTextBox;
        private ComboBox mAuthenticationTypeComboBox;
        private TextBox mAuthenticationKeyTextBox;
        private TextBox mPrivacyPasswordTextBox;
        private ComboBox mPrivacyTypeComboBox;
        private TextBox mPrivacyKeyTextBox;
        private Button mOKButton;
        private Button mCancelButton;

        /// <summary>
        /// Creates the dialog with no authentication and no privacy selected.
        /// </summary>
        public AddPrivateData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The labels and controls arrays are paired by index, so both must keep the same length
        /// and order. The ninth pair puts an empty label beside the OK/Cancel panel so the
        /// two-column grid stays aligned.
        /// </summary>
        private void InitializeComponent()
        {
            this.mLayout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            this.mUserNameTextBox = new TextBox { Width = 200 };
            this.mContextNameTextBox = new TextBox { Width = 200 };
            this.mAuthenticationPasswordTextBox = new TextBox { Width = 200, UseSystemPasswordChar = true };
            this.mAuthenticationTypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.mAuthenticationKeyTextBox = new TextBox { Width = 200 };
            this.mPrivacyPasswordTextBox = new TextBox { Width = 200, UseSystemPasswordChar = true };
            this.mPrivacyTypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.mPrivacyKeyTextBox = new TextBox { Width = 200 };
            this.mOKButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            this.mCancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            foreach (object type in Enum.GetValues(typeof(AuthenticationTypes)))
            {
                this.mAuthenticationTypeComboBox.Items.Add(type);
            }
            foreach (object type in Enum.GetValues(typeof(PrivacyTypes)))
            {
                this.mPrivacyTypeComboBox.Items.Add(type);
            }
            this.mAuthenticationTypeComboBox.SelectedIndex = 0;
            this.mPrivacyTypeComboBox.SelectedIndex = 0;
            string[] labels = { "User name:", "Context name:", "Authentication password:", "Authentication type:",
                "Authentication key:", "Privacy password:", "Privacy type:", "Privacy key:", String.Empty };
            Control[] controls = { mUserNameTextBox, mContextNameTextBox, mAuthenticationPasswordTextBox, mAuthenticationTypeComboBox,
                mAuthenticationKeyTextBox, mPrivacyPasswordTextBox, mPrivacyTypeComboBox, mPrivacyKeyTextBox, new FlowLayoutPanel { AutoSize = true } };
            controls[8].Controls.AddRange(new Control[] { mOKButton, mCancelButton });
            for (int i = 0; i < labels.Length; i++)
            {
                this.mLayout.Controls.Add(new Label { Text = labels[i], AutoSize = true });
                this.mLayout.Controls.Add(controls[i]);
            }
            this.Controls.Add(mLayout);
            this.AcceptButton = mOKButton;
            this.CancelButton = mCancelButton;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SNMPv3 Private Data";
        }

        /// <summary>
        /// Gets the private data entered.
        /// </summary>
        public SNMP3PrivateData PrivateData
        {
            get
            {
                // Builds a fresh object from the current control values on every get. The enum
                // casts rely on the DropDownList style and the SelectedIndex of 0 set at start-up,
                // so SelectedItem is never null here.
                SNMP3PrivateData data = new SNMP3PrivateData();
                data.UserName = mUserNameTextBox.Text;
                data.ContextName = mContextNameTextBox.Text;
                data.AuthenticationPassword = mAuthenticationPasswordTextBox.Text;
                data.AuthenticationType = (AuthenticationTypes)mAuthenticationTypeComboBox.SelectedItem;
                data.AuthenticationKey = mAuthenticationKeyTextBox.Text;
                data.PrivacyPassword = mPrivacyPasswordTextBox.Text;
                data.PrivacyType = (PrivacyTypes)mPrivacyTypeComboBox.SelectedItem;
                data.PrivacyKey = mPrivacyKeyTextBox.Text;
                return data;
            }
        }

        /// <summary>
        /// Asks for the private data of a new SNMPv3 credential set and adds the set with it to the tables;
        /// returns the set's ID, or 0 when the dialog was cancelled.
        /// </summary>
        public static int AddCredentialSet(string name, DatabaseHelper databaseHelper, DataTable snmp3GroupsTable, DataTable snmp3PrivateTable)
        {
            // Cancelling returns 0 before anything is written, so callers treat a nonzero result
            // as success.
            using (AddPrivateData form = new AddPrivateData())
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return 0;
                }
                SNMP3PrivateData data = form.PrivateData;
                int setKey = databaseHelper.AddSNMP3GroupName(name, snmp3GroupsTable);
                // The values are positional: a leading null, the set name, then the fields in a
                // fixed order. The group table is passed again after the group row for this name
                // has just been added to it.
                databaseHelper.AddSNMP3PrivateData(new string[] { null, name, data.UserName, data.ContextName,
                    data.AuthenticationPassword, data.AuthenticationType.ToString(), data.AuthenticationKey,
                    data.PrivacyPassword, data.PrivacyType.ToString(), data.PrivacyKey }, snmp3PrivateTable, snmp3GroupsTable);
                return setKey;
            }
        }
    }
}
