/*
 * A modal choice between the inbound and outbound charts, whose prompt text the caller sets
 * through Caption before showing it.
 */
using System.Windows.Forms;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Asks which traffic chart to use: CheckedIndex 0 is the inbound chart, 1 the outbound one.
    /// </summary>
    public class ChartSelectionForm : Form
    {
        private Label CaptionLabel;
        private RadioButton InboundRadioButton;
        private RadioButton OutboundRadioButton;
        private Button OkButton;
        private Button CancelSelectionButton;

        public ChartSelectionForm()
        {
            InitializeComponent();
        }

        public string Caption
        {
            set { CaptionLabel.Text = value; }
        }

        public int CheckedIndex
        {
            // Inbound starts checked, so OK with no change gives 0. Anything but inbound checked
            // reads as 1, even after Cancel, so DialogResult has to be checked first.
            get { return InboundRadioButton.Checked ? 0 : 1; }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.CaptionLabel = new System.Windows.Forms.Label();
            this.InboundRadioButton = new System.Windows.Forms.RadioButton();
            this.OutboundRadioButton = new System.Windows.Forms.RadioButton();
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelSelectionButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CaptionLabel
            // 
            this.CaptionLabel.AutoSize = true;
            this.CaptionLabel.Location = new System.Drawing.Point(12, 12);
            this.CaptionLabel.Name = "CaptionLabel";
            this.CaptionLabel.TabIndex = 0;
            // 
            // InboundRadioButton
            // 
            this.InboundRadioButton.AutoSize = true;
            this.InboundRadioButton.Checked = true;
            this.InboundRadioButton.Location = new System.Drawing.Point(24, 36);
            this.InboundRadioButton.Name = "InboundRadioButton";
            this.InboundRadioButton.TabIndex = 1;
            this.InboundRadioButton.TabStop = true;
            this.InboundRadioButton.Text = "&Inbound Traffic";
            // 
            // OutboundRadioButton
            // 
            this.OutboundRadioButton.AutoSize = true;
            this.OutboundRadioButton.Location = new System.Drawing.Point(24, 60);
            this.OutboundRadioButton.Name = "OutboundRadioButton";
            this.OutboundRadioButton.TabIndex = 2;
            this.OutboundRadioButton.Text = "&Outbound Traffic";
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(104, 92);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 3;
            this.OkButton.Text = "OK";
            // 
            // CancelSelectionButton
            // 
            this.CancelSelectionButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelSelectionButton.Location = new System.Drawing.Point(185, 92);
            this.CancelSelectionButton.Name = "CancelSelectionButton";
            this.CancelSelectionButton.Size = new System.Drawing.Size(75, 23);
            this.CancelSelectionButton.TabIndex = 4;
            this.CancelSelectionButton.Text = "Cancel";
            // 
            // ChartSelectionForm
            // 
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CancelSelectionButton;
            this.ClientSize = new System.Drawing.Size(272, 127);
            this.Controls.Add(this.CaptionLabel);
            this.Controls.Add(this.InboundRadioButton);
            this.Controls.Add(this.OutboundRadioButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.CancelSelectionButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Chart";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
