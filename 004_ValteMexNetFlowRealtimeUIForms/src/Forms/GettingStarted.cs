/*
 * Shows fixed setup steps in a label and closes with OK. The text lives in InitializeComponent, so
 * it is changed there.
 */
using System.Windows.Forms;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// The first-start help: what the analyzer needs before a capture.
    /// </summary>
    public class GettingStarted : Form
    {
        private Label StepsLabel;
        private Button CloseButton;

        public GettingStarted()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.StepsLabel = new System.Windows.Forms.Label();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // StepsLabel
            // 
            this.StepsLabel.Location = new System.Drawing.Point(12, 12);
            this.StepsLabel.Name = "StepsLabel";
            this.StepsLabel.Size = new System.Drawing.Size(420, 135);
            this.StepsLabel.TabIndex = 0;
            this.StepsLabel.Text = "1. Set up your router or switch to export NetFlow version 5 to this computer, on the port under \"Listen on port\" (2055 by default).\r\n\r\n" +
                "2. Add the device with its SNMP credentials, so that the analyzer shows the names and traffic of its interfaces.\r\n\r\n" +
                "3. Select an interface that sends NetFlow, choose the capture file and click \"Start Flow Capture\".";
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.CloseButton.Location = new System.Drawing.Point(357, 155);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "OK";
            // 
            // GettingStarted
            // 
            this.AcceptButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(444, 190);
            this.Controls.Add(this.StepsLabel);
            this.Controls.Add(this.CloseButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GettingStarted";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Getting Started";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
