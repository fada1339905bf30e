using System;
using System.Windows.Forms;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Shown while the analyzer waits for NetFlow data from the interface to capture. Complete
    /// closes it with OK; Cancel closes it with Cancel.
    /// </summary>
    public class ConfigurationEvalDialog : Form
    {
        private Label StatusLabel;
        private Button StopWaitingButton;

        public ConfigurationEvalDialog()
        {
            InitializeComponent();
        }

        public string Status
        {
            get { return StatusLabel.Text; }
            set { StatusLabel.Text = value; }
        }

        public void Complete()
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Each wait starts without a result, so that closing the dialog gives Cancel (Mono keeps
        /// the result of the last time a dialog was shown).
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
                DialogResult = DialogResult.None;
            base.OnVisibleChanged(e);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.StatusLabel = new System.Windows.Forms.Label();
            this.StopWaitingButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // StatusLabel
            // 
            this.StatusLabel.Location = new System.Drawing.Point(12, 12);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(360, 45);
            this.StatusLabel.TabIndex = 0;
            // 
            // StopWaitingButton
            // 
            this.StopWaitingButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.StopWaitingButton.Location = new System.Drawing.Point(297, 64);
            this.StopWaitingButton.Name = "StopWaitingButton";
            this.StopWaitingButton.Size = new System.Drawing.Size(75, 23);
            this.StopWaitingButton.TabIndex = 1;
            this.StopWaitingButton.Text = "Cancel";
            // 
            // ConfigurationEvalDialog
            // 
            this.CancelButton = this.StopWaitingButton;
            this.ClientSize = new System.Drawing.Size(384, 99);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.StopWaitingButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurationEvalDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preparing Flow Capture";
            this.UseWaitCursor = true;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
