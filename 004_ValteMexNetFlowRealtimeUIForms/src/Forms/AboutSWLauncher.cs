/*
 * Shows a fixed-size About dialog that its OK button closes as the AcceptButton.
 */
using System.Windows.Forms;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// The About box: the product's name and version.
    /// </summary>
    public class AboutSWLauncher : Form
    {
        private Label ProductLabel;
        private Button CloseButton;

        public AboutSWLauncher()
        {
            InitializeComponent();
            // This is set after InitializeComponent, because the designer creates the label and
            // gives it no text.
            ProductLabel.Text = "ValteMex Real-time NetFlow Analyzer\r\nVersion " + Application.ProductVersion;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ProductLabel = new System.Windows.Forms.Label();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ProductLabel
            // 
            this.ProductLabel.Location = new System.Drawing.Point(12, 12);
            this.ProductLabel.Name = "ProductLabel";
            this.ProductLabel.Size = new System.Drawing.Size(300, 40);
            this.ProductLabel.TabIndex = 0;
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.CloseButton.Location = new System.Drawing.Point(237, 60);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "OK";
            // 
            // AboutSWLauncher
            // 
            this.AcceptButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(324, 95);
            this.Controls.Add(this.ProductLabel);
            this.Controls.Add(this.CloseButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutSWLauncher";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Netflow Realtime";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
