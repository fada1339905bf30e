namespace ControlTraffic
{
    partial class ControlTraffic
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel _headerPanel;
        private System.Windows.Forms.Label _titleLabel;
        private System.Windows.Forms.PictureBox _iconBox;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.SplitContainer _splitContainer;
        private Infragistics.Win.UltraWinChart.UltraChart _chart;
        private Infragistics.Win.UltraWinGrid.UltraGrid _grid;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._headerPanel = new System.Windows.Forms.Panel();
            this._titleLabel = new System.Windows.Forms.Label();
            this._iconBox = new System.Windows.Forms.PictureBox();
            this._closeButton = new System.Windows.Forms.Button();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._chart = new Infragistics.Win.UltraWinChart.UltraChart();
            this._grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._headerPanel.SuspendLayout();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _headerPanel
            // 
            this._headerPanel.Controls.Add(this._titleLabel);
            this._headerPanel.Controls.Add(this._iconBox);
            this._headerPanel.Controls.Add(this._closeButton);
            this._headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._headerPanel.Height = 20;
            this._headerPanel.Name = "_headerPanel";
            // 
            // _titleLabel
            // 
            this._titleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._titleLabel.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont, System.Drawing.FontStyle.Bold);
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _iconBox
            // 
            this._iconBox.Dock = System.Windows.Forms.DockStyle.Left;
            this._iconBox.Name = "_iconBox";
            this._iconBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._iconBox.Width = 20;
            // 
            // _closeButton
            // 
            this._closeButton.Dock = System.Windows.Forms.DockStyle.Right;
            this._closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._closeButton.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 6F);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Text = "X";
            this._closeButton.Width = 20;
            this._closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this._splitContainer.Panel1.Controls.Add(this._chart);
            this._splitContainer.Panel2.Controls.Add(this._grid);
            // 
            // _chart
            // 
            this._chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._chart.Name = "_chart";
            // 
            // _grid
            // 
            this._grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grid.Name = "_grid";
            this._grid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.Grid_InitializeLayout);
            // 
            // ControlTraffic
            // 
            this.Controls.Add(this._splitContainer);
            this.Controls.Add(this._headerPanel);
            this.Name = "ControlTraffic";
            this.Size = new System.Drawing.Size(400, 300);
            this._headerPanel.ResumeLayout(false);
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            this._splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
