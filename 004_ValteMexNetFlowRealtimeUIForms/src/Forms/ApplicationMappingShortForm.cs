/*
 * Loads one ServiceInfo into a port spinner limited to 0 to 65535, a protocol list filled from the
 * Protocol enum and a name box. Reading PortData builds a new ServiceInfo from those controls.
 * Disabling port and protocol lets a caller rename an entry without changing its key.
 */
using System;
using System.Windows.Forms;
using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Names the application of one port and protocol. The port and protocol can be changed only
    /// when the form is opened with editablePort.
    /// </summary>
    public class ApplicationMappingShortForm : Form
    {
        private Label PortLabel;
        private NumericUpDown PortEditor;
        private Label ProtocolLabel;
        private ComboBox ProtocolComboBox;
        private Label NameLabel;
        private TextBox NameTextBox;
        private Button OkButton;
        private Button CancelMappingButton;

        public ApplicationMappingShortForm(ServiceInfo service, bool editablePort)
        {
            InitializeComponent();
            ProtocolComboBox.DataSource = Enum.GetValues(typeof(Protocol));
            PortEditor.Value = service.Port;
            ProtocolComboBox.SelectedItem = service.Protocol;
            NameTextBox.Text = service.ServiceName;
            PortEditor.Enabled = editablePort;
            ProtocolComboBox.Enabled = editablePort;
        }

        public ServiceInfo PortData
        {
            // Read after the dialog closes. The name is trimmed, so a name of only spaces comes
            // back empty.
            get { return new ServiceInfo((int)PortEditor.Value, (Protocol)ProtocolComboBox.SelectedItem, NameTextBox.Text.Trim()); }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.PortLabel = new System.Windows.Forms.Label();
            this.PortEditor = new System.Windows.Forms.NumericUpDown();
            this.ProtocolLabel = new System.Windows.Forms.Label();
            this.ProtocolComboBox = new System.Windows.Forms.ComboBox();
            this.NameLabel = new System.Windows.Forms.Label();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelMappingButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.PortEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // PortLabel
            // 
            this.PortLabel.AutoSize = true;
            this.PortLabel.Location = new System.Drawing.Point(12, 15);
            this.PortLabel.Name = "PortLabel";
            this.PortLabel.TabIndex = 0;
            this.PortLabel.Text = "&Port:";
            // 
            // PortEditor
            // 
            this.PortEditor.Location = new System.Drawing.Point(96, 12);
            this.PortEditor.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.PortEditor.Name = "PortEditor";
            this.PortEditor.Size = new System.Drawing.Size(80, 21);
            this.PortEditor.TabIndex = 1;
            // 
            // ProtocolLabel
            // 
            this.ProtocolLabel.AutoSize = true;
            this.ProtocolLabel.Location = new System.Drawing.Point(12, 42);
            this.ProtocolLabel.Name = "ProtocolLabel";
            this.ProtocolLabel.TabIndex = 2;
            this.ProtocolLabel.Text = "P&rotocol:";
            // 
            // ProtocolComboBox
            // 
            this.ProtocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProtocolComboBox.Location = new System.Drawing.Point(96, 39);
            this.ProtocolComboBox.Name = "ProtocolComboBox";
            this.ProtocolComboBox.Size = new System.Drawing.Size(80, 21);
            this.ProtocolComboBox.TabIndex = 3;
            // 
            // NameLabel
            // 
            this.NameLabel.AutoSize = true;
            this.NameLabel.Location = new System.Drawing.Point(12, 69);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.TabIndex = 4;
            this.NameLabel.Text = "&Application:";
            // 
            // NameTextBox
            // 
            this.NameTextBox.Location = new System.Drawing.Point(96, 66);
            this.NameTextBox.Name = "NameTextBox";
            this.NameTextBox.Size = new System.Drawing.Size(176, 21);
            this.NameTextBox.TabIndex = 5;
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(116, 100);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 6;
            this.OkButton.Text = "OK";
            // 
            // CancelMappingButton
            // 
            this.CancelMappingButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelMappingButton.Location = new System.Drawing.Point(197, 100);
            this.CancelMappingButton.Name = "CancelMappingButton";
            this.CancelMappingButton.Size = new System.Drawing.Size(75, 23);
            this.CancelMappingButton.TabIndex = 7;
            this.CancelMappingButton.Text = "Cancel";
            // 
            // ApplicationMappingShortForm
            // 
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CancelMappingButton;
            this.ClientSize = new System.Drawing.Size(284, 135);
            this.Controls.Add(this.PortLabel);
            this.Controls.Add(this.PortEditor);
            this.Controls.Add(this.ProtocolLabel);
            this.Controls.Add(this.ProtocolComboBox);
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.NameTextBox);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.CancelMappingButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplicationMappingShortForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Map Port";
            ((System.ComponentModel.ISupportInitialize)(this.PortEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
