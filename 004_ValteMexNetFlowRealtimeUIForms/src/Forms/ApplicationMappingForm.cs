/*
 * Binds a grid straight to the registry's service table, so edits land in that table while the
 * form is open. Add opens the short form with the port editable and adds the entry it returns. If
 * the table rejects a duplicate port and protocol, it shows a warning instead. On close, an OK
 * result commits any cell edit still in progress. Any other result rolls back every uncommitted
 * change to the table, so the caller decides later whether to save.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlowRealtime.UI.Resources;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Edits a registry's service names (port, protocol number, name) in place. OK keeps the
    /// changes for the caller to save; any other close rejects them.
    /// </summary>
    public class ApplicationMappingForm : Form
    {
        private readonly IServiceRegistry _registry;
        private DataGridView MappingsGrid;
        private Button AddButton;
        private Button OkButton;
        private Button CancelMappingButton;

        public ApplicationMappingForm(IServiceRegistry registry)
        {
            InitializeComponent();
            _registry = registry;
            // Edits go into registry.Data itself, so RejectChanges in OnFormClosed is what undoes
            // them.
            MappingsGrid.DataSource = registry.Data;
        }

        public static void DisplaySerivceExistsAlert(IWin32Window owner, ServiceInfo service)
        {
            MessageBox.Show(owner, string.Format(Messages.ServiceExists, service.Port, service.Protocol),
                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // The new entry starts as port 0, TCP and an empty name, with port and protocol open
            // to change.
            using (ApplicationMappingShortForm form = new ApplicationMappingShortForm(new ServiceInfo(0, Protocol.TCP, string.Empty), true))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                ServiceInfo service = form.PortData;
                try
                {
                    _registry.Data.AddServicePortsInfo(service.Port, (int)service.Protocol, service.ServiceName);
                }
                catch (ConstraintException)
                {
                    DisplaySerivceExistsAlert(this, service);
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // EndCurrentEdit pushes a half-finished cell edit into the table. RejectChanges also
            // removes rows added through Add, since they are uncommitted too.
            if (DialogResult == DialogResult.OK)
                BindingContext[_registry.Data].EndCurrentEdit();
            else
                _registry.Data.RejectChanges();
            base.OnFormClosed(e);
        }

        private void MappingsGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Shows the table's error for a bad cell value as a warning box owned by this form.
            MessageBox.Show(this, e.Exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.MappingsGrid = new System.Windows.Forms.DataGridView();
            this.AddButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelMappingButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.MappingsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // MappingsGrid
            // 
            this.MappingsGrid.AllowUserToAddRows = false;
            this.MappingsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MappingsGrid.Location = new System.Drawing.Point(12, 12);
            this.MappingsGrid.Name = "MappingsGrid";
            this.MappingsGrid.Size = new System.Drawing.Size(400, 300);
            this.MappingsGrid.TabIndex = 0;
            this.MappingsGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.MappingsGrid_DataError);
            // 
            // AddButton
            // 
            this.AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AddButton.Location = new System.Drawing.Point(12, 320);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(75, 23);
            this.AddButton.TabIndex = 1;
            this.AddButton.Text = "&Add...";
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(256, 320);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 2;
            this.OkButton.Text = "OK";
            // 
            // CancelMappingButton
            // 
            this.CancelMappingButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelMappingButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelMappingButton.Location = new System.Drawing.Point(337, 320);
            this.CancelMappingButton.Name = "CancelMappingButton";
            this.CancelMappingButton.Size = new System.Drawing.Size(75, 23);
            this.CancelMappingButton.TabIndex = 3;
            this.CancelMappingButton.Text = "Cancel";
            // 
            // ApplicationMappingForm
            // 
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CancelMappingButton;
            this.ClientSize = new System.Drawing.Size(424, 355);
            this.Controls.Add(this.MappingsGrid);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.CancelMappingButton);
            this.MinimizeBox = false;
            this.Name = "ApplicationMappingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Application Mappings";
            ((System.ComponentModel.ISupportInitialize)(this.MappingsGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
