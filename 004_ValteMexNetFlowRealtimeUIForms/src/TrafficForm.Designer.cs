namespace ValteMex.NetFlowRealtime.UI.Forms
{
    internal partial class TrafficForm
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolbarsManager;
        private System.Windows.Forms.Panel Form_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TrafficForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TrafficForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TrafficForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _TrafficForm_Toolbars_Dock_Area_Bottom;
        private CategoryPaneView _categoryViewTree;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar StatusBar;
        private System.Windows.Forms.NumericUpDown RefreshRateEditor;
        private ControlTraffic.ControlTraffic controlTrafficOut;
        private ControlTraffic.ControlTraffic controlTrafficIn;
        private System.Windows.Forms.SplitContainer viewsTrafficSplitter;
        private System.Windows.Forms.Panel pnlSplitControls;
        private System.Windows.Forms.SplitContainer trafficControlsSplitter;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private BoundedDateTimePicker _endTimeEditor;
        private BoundedDateTimePicker _startTimeEditor;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel linkNetFlowReports;
        private System.Windows.Forms.LinkLabel linkMonitorMoreNetFlow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel linkThwack;
        private System.Windows.Forms.LinkLabel linkMoreFreeTools;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel4 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel5 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel6 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Capture");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Period");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Display");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("Refresh rate");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool3 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Units");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MonitorMoreButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop Analysis");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Browse");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("StartTime");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool3 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("EndTime");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Analysis...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open Analysis File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Generate report...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save Chart");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Recent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop Analysis");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cisco Config Viewer");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ping");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Port Scanner");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Telnet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Traceroute");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Application Mappings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SNMP Credentials");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Inbound Traffic", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Outbound Traffic", "");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool4 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Display");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool5 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Units");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool6 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Period");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Views", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Content");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Analysis...");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open Analysis File");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save Chart");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Content");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Generate report...");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Stop Analysis");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cisco Config Viewer");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ping");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Port Scanner");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Telnet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Traceroute");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Application Mappings");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SNMP Credentials");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Inbound Traffic", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Outbound Traffic", "");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool7 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Period");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool8 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Display");
            Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool9 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Units");
            Infragistics.Win.ValueList valueList3 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem13 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem14 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem15 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem16 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem17 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem18 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool12 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ViewsContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Map port...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open View");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Map port...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open View");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool13 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Recent");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool4 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("Refresh rate");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Views", "");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool5 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("StartTime");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool6 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("EndTime");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MonitorMoreButton");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrafficForm));
            this.RefreshRateEditor = new System.Windows.Forms.NumericUpDown();
            this._startTimeEditor = new BoundedDateTimePicker();
            this._endTimeEditor = new BoundedDateTimePicker();
            this.Form_Fill_Panel = new System.Windows.Forms.Panel();
            this.viewsTrafficSplitter = new System.Windows.Forms.SplitContainer();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this._categoryViewTree = new CategoryPaneView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkThwack = new System.Windows.Forms.LinkLabel();
            this.linkMoreFreeTools = new System.Windows.Forms.LinkLabel();
            this.linkNetFlowReports = new System.Windows.Forms.LinkLabel();
            this.linkMonitorMoreNetFlow = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlSplitControls = new System.Windows.Forms.Panel();
            this.trafficControlsSplitter = new System.Windows.Forms.SplitContainer();
            this.controlTrafficIn = new ControlTraffic.ControlTraffic();
            this.controlTrafficOut = new ControlTraffic.ControlTraffic();
            this.StatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this._TrafficForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._TrafficForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TrafficForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._TrafficForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.RefreshRateEditor)).BeginInit();
            this.Form_Fill_Panel.SuspendLayout();
            this.viewsTrafficSplitter.Panel1.SuspendLayout();
            this.viewsTrafficSplitter.Panel2.SuspendLayout();
            this.viewsTrafficSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._categoryViewTree)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnlSplitControls.SuspendLayout();
            this.trafficControlsSplitter.Panel1.SuspendLayout();
            this.trafficControlsSplitter.Panel2.SuspendLayout();
            this.trafficControlsSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // RefreshRateEditor
            // 
            this.RefreshRateEditor.Location = new System.Drawing.Point(-10000, -10000);
            this.RefreshRateEditor.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.RefreshRateEditor.Name = "RefreshRateEditor";
            this.RefreshRateEditor.Size = new System.Drawing.Size(45, 21);
            this.RefreshRateEditor.TabIndex = 4;
            this.RefreshRateEditor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.RefreshRateEditor.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.RefreshRateEditor.ValueChanged += new System.EventHandler(this.RefreshRateEditor_ValueChanged);
            // 
            // _startTimeEditor
            // 
            this._startTimeEditor.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this._startTimeEditor.Location = new System.Drawing.Point(560, 0);
            this._startTimeEditor.Name = "_startTimeEditor";
            this._startTimeEditor.ShowUpDown = true;
            this._startTimeEditor.Size = new System.Drawing.Size(113, 21);
            this._startTimeEditor.TabIndex = 14;
            this._startTimeEditor.ValueChanged += new System.EventHandler(this.DateTime_ValueChanged);
            // 
            // _endTimeEditor
            // 
            this._endTimeEditor.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this._endTimeEditor.Location = new System.Drawing.Point(-10000, -10000);
            this._endTimeEditor.Name = "_endTimeEditor";
            this._endTimeEditor.ShowUpDown = true;
            this._endTimeEditor.Size = new System.Drawing.Size(113, 21);
            this._endTimeEditor.TabIndex = 14;
            this._endTimeEditor.ValueChanged += new System.EventHandler(this.DateTime_ValueChanged);
            // 
            // Form_Fill_Panel
            // 
            this.Form_Fill_Panel.Controls.Add(this.viewsTrafficSplitter);
            this.Form_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.Form_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Form_Fill_Panel.Location = new System.Drawing.Point(0, 127);
            this.Form_Fill_Panel.Name = "Form_Fill_Panel";
            this.Form_Fill_Panel.Size = new System.Drawing.Size(952, 422);
            this.Form_Fill_Panel.TabIndex = 0;
            // 
            // viewsTrafficSplitter
            // 
            this.viewsTrafficSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewsTrafficSplitter.Location = new System.Drawing.Point(0, 0);
            this.viewsTrafficSplitter.Name = "viewsTrafficSplitter";
            this.viewsTrafficSplitter.Panel1.Controls.Add(this.ultraGroupBox1);
            this.viewsTrafficSplitter.Panel1.Controls.Add(this.panel1);
            this.viewsTrafficSplitter.Panel1MinSize = 40;
            this.viewsTrafficSplitter.Panel2.Controls.Add(this.pnlSplitControls);
            this.viewsTrafficSplitter.Size = new System.Drawing.Size(952, 422);
            this.viewsTrafficSplitter.SplitterDistance = 231;
            this.viewsTrafficSplitter.TabIndex = 6;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this._categoryViewTree);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance1.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Views;
            this.ultraGroupBox1.HeaderAppearance = appearance1;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(231, 263);
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "Views";
            this.ultraGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // _categoryViewTree
            // 
            this._categoryViewTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._categoryViewTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._categoryViewTree.FullRowSelect = true;
            this._categoryViewTree.HideSelection = false;
            this._categoryViewTree.Location = new System.Drawing.Point(2, 20);
            this._categoryViewTree.Name = "_categoryViewTree";
            this._categoryViewTree.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
            _override1.AllowCopy = Infragistics.Win.DefaultableBoolean.True;
            _override1.AllowCut = Infragistics.Win.DefaultableBoolean.False;
            _override1.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            _override1.AllowPaste = Infragistics.Win.DefaultableBoolean.False;
            _override1.NodeDoubleClickAction = Infragistics.Win.UltraWinTree.NodeDoubleClickAction.None;
            _override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
            _override1.Sort = Infragistics.Win.UltraWinTree.SortType.None;
            this._categoryViewTree.Override = _override1;
            this._categoryViewTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
            this._categoryViewTree.Size = new System.Drawing.Size(227, 241);
            this._categoryViewTree.TabIndex = 0;
            this._categoryViewTree.SelectedCategoryNodeChanged += new System.EventHandler<SelectedCategoryNodeChanged>(this.ViewTree_SelectedCategoryNodeChanged);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.background_gradient_links;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.linkThwack);
            this.panel1.Controls.Add(this.linkMoreFreeTools);
            this.panel1.Controls.Add(this.linkNetFlowReports);
            this.panel1.Controls.Add(this.linkMonitorMoreNetFlow);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 263);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(231, 159);
            this.panel1.TabIndex = 1;
            // 
            // linkThwack
            // 
            this.linkThwack.AutoSize = true;
            this.linkThwack.BackColor = System.Drawing.Color.Transparent;
            this.linkThwack.LinkArea = new System.Windows.Forms.LinkArea(0, 37);
            this.linkThwack.Location = new System.Drawing.Point(9, 122);
            this.linkThwack.Name = "linkThwack";
            this.linkThwack.Size = new System.Drawing.Size(223, 18);
            this.linkThwack.TabIndex = 4;
            this.linkThwack.TabStop = true;
            this.linkThwack.Text = "Get Support From Fabrikam Community »";
            this.linkThwack.UseCompatibleTextRendering = true;
            this.linkThwack.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkThwack_LinkClicked);
            // 
            // linkMoreFreeTools
            // 
            this.linkMoreFreeTools.AutoSize = true;
            this.linkMoreFreeTools.BackColor = System.Drawing.Color.Transparent;
            this.linkMoreFreeTools.LinkArea = new System.Windows.Forms.LinkArea(0, 24);
            this.linkMoreFreeTools.Location = new System.Drawing.Point(9, 94);
            this.linkMoreFreeTools.Name = "linkMoreFreeTools";
            this.linkMoreFreeTools.Size = new System.Drawing.Size(148, 18);
            this.linkMoreFreeTools.TabIndex = 3;
            this.linkMoreFreeTools.TabStop = true;
            this.linkMoreFreeTools.Text = "Download More Free Tools »";
            this.linkMoreFreeTools.UseCompatibleTextRendering = true;
            this.linkMoreFreeTools.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkMoreFreeTools_LinkClicked);
            // 
            // linkNetFlowReports
            // 
            this.linkNetFlowReports.AutoSize = true;
            this.linkNetFlowReports.BackColor = System.Drawing.Color.Transparent;
            this.linkNetFlowReports.LinkArea = new System.Windows.Forms.LinkArea(0, 34);
            this.linkNetFlowReports.Location = new System.Drawing.Point(9, 66);
            this.linkNetFlowReports.Name = "linkNetFlowReports";
            this.linkNetFlowReports.Size = new System.Drawing.Size(187, 18);
            this.linkNetFlowReports.TabIndex = 2;
            this.linkNetFlowReports.TabStop = true;
            this.linkNetFlowReports.Text = "Analyze Historical NetFlow Reports »";
            this.linkNetFlowReports.UseCompatibleTextRendering = true;
            this.linkNetFlowReports.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNetFlowReports_LinkClicked);
            // 
            // linkMonitorMoreNetFlow
            // 
            this.linkMonitorMoreNetFlow.AutoSize = true;
            this.linkMonitorMoreNetFlow.BackColor = System.Drawing.Color.Transparent;
            this.linkMonitorMoreNetFlow.LinkArea = new System.Windows.Forms.LinkArea(0, 33);
            this.linkMonitorMoreNetFlow.Location = new System.Drawing.Point(9, 38);
            this.linkMonitorMoreNetFlow.Name = "linkMonitorMoreNetFlow";
            this.linkMonitorMoreNetFlow.Size = new System.Drawing.Size(183, 18);
            this.linkMonitorMoreNetFlow.TabIndex = 1;
            this.linkMonitorMoreNetFlow.TabStop = true;
            this.linkMonitorMoreNetFlow.Text = "Monitor NetFlow v9, J-flow, sFlow »";
            this.linkMonitorMoreNetFlow.UseCompatibleTextRendering = true;
            this.linkMonitorMoreNetFlow.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkMonitorMoreNetFlow_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Related Links";
            // 
            // pnlSplitControls
            // 
            this.pnlSplitControls.Controls.Add(this.trafficControlsSplitter);
            this.pnlSplitControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSplitControls.Location = new System.Drawing.Point(0, 0);
            this.pnlSplitControls.Name = "pnlSplitControls";
            this.pnlSplitControls.Size = new System.Drawing.Size(717, 422);
            this.pnlSplitControls.TabIndex = 0;
            // 
            // trafficControlsSplitter
            // 
            this.trafficControlsSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trafficControlsSplitter.Location = new System.Drawing.Point(0, 0);
            this.trafficControlsSplitter.Name = "trafficControlsSplitter";
            this.trafficControlsSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.trafficControlsSplitter.Panel1.Controls.Add(this.controlTrafficIn);
            this.trafficControlsSplitter.Panel1MinSize = 30;
            this.trafficControlsSplitter.Panel2.Controls.Add(this.controlTrafficOut);
            this.trafficControlsSplitter.Panel2MinSize = 30;
            this.trafficControlsSplitter.Size = new System.Drawing.Size(717, 422);
            this.trafficControlsSplitter.SplitterDistance = 201;
            this.trafficControlsSplitter.TabIndex = 0;
            // 
            // controlTrafficIn
            // 
            this.controlTrafficIn.AllowDrop = true;
            this.controlTrafficIn.ChartTitle = "Traffic Alalysis by Application";
            this.controlTrafficIn.CloseButtonVisible = true;
            this.controlTrafficIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlTrafficIn.IconImage = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.TrafficIn;
            this.controlTrafficIn.Location = new System.Drawing.Point(0, 0);
            this.controlTrafficIn.Name = "controlTrafficIn";
            this.controlTrafficIn.Size = new System.Drawing.Size(717, 201);
            this.controlTrafficIn.SplitterDistance = 121;
            this.controlTrafficIn.TabIndex = 0;
            this.controlTrafficIn.Title = "Inbound Traffic";
            this.controlTrafficIn.UnitColumn = null;
            this.controlTrafficIn.UnitDisplay = ValteMex.Common.Utility.UnitType.Kilobits;
            this.controlTrafficIn.CloseButtonClicked += new System.EventHandler(this.ControlTraffic_CloseClicked);
            // 
            // controlTrafficOut
            // 
            this.controlTrafficOut.AllowDrop = true;
            this.controlTrafficOut.ChartTitle = "Traffic Alalysis by Application";
            this.controlTrafficOut.CloseButtonVisible = true;
            this.controlTrafficOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlTrafficOut.IconImage = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.TrafficOut;
            this.controlTrafficOut.Location = new System.Drawing.Point(0, 0);
            this.controlTrafficOut.Name = "controlTrafficOut";
            this.controlTrafficOut.Size = new System.Drawing.Size(717, 217);
            this.controlTrafficOut.SplitterDistance = 132;
            this.controlTrafficOut.TabIndex = 0;
            this.controlTrafficOut.Title = "Outbound Traffic";
            this.controlTrafficOut.UnitColumn = null;
            this.controlTrafficOut.UnitDisplay = ValteMex.Common.Utility.UnitType.Kilobits;
            this.controlTrafficOut.CloseButtonClicked += new System.EventHandler(this.ControlTraffic_CloseClicked);
            // 
            // StatusBar
            // 
            this.StatusBar.Location = new System.Drawing.Point(0, 549);
            this.StatusBar.Name = "StatusBar";
            ultraStatusPanel1.Key = "StatusText";
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel1.WrapText = Infragistics.Win.DefaultableBoolean.False;
            appearance2.TextHAlignAsString = "Center";
            ultraStatusPanel2.Appearance = appearance2;
            ultraStatusPanel2.Key = "InterfaceName";
            ultraStatusPanel2.Padding = new System.Drawing.Size(5, 0);
            ultraStatusPanel2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel2.Text = "Ethernet0";
            ultraStatusPanel2.ToolTipText = "Name of interface";
            ultraStatusPanel2.WrapText = Infragistics.Win.DefaultableBoolean.False;
            appearance3.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.TrafficIn;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Left;
            appearance3.TextHAlignAsString = "Left";
            ultraStatusPanel3.Appearance = appearance3;
            ultraStatusPanel3.Key = "TrafficIn";
            ultraStatusPanel3.Padding = new System.Drawing.Size(4, 0);
            ultraStatusPanel3.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel3.Text = "493 Kbps";
            ultraStatusPanel3.ToolTipText = "Inbound traffic utilization";
            ultraStatusPanel3.Width = 75;
            ultraStatusPanel3.WrapText = Infragistics.Win.DefaultableBoolean.False;
            appearance4.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.TrafficOut;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Left;
            appearance4.TextHAlignAsString = "Left";
            ultraStatusPanel4.Appearance = appearance4;
            ultraStatusPanel4.Key = "TrafficOut";
            ultraStatusPanel4.Padding = new System.Drawing.Size(4, 0);
            ultraStatusPanel4.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel4.Text = "224 Kbps";
            ultraStatusPanel4.ToolTipText = "Outbound traffic utilization";
            ultraStatusPanel4.Width = 75;
            ultraStatusPanel4.WrapText = Infragistics.Win.DefaultableBoolean.False;
            appearance5.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.CalendarTr;
            appearance5.ImageHAlign = Infragistics.Win.HAlign.Left;
            appearance5.TextHAlignAsString = "Left";
            ultraStatusPanel5.Appearance = appearance5;
            ultraStatusPanel5.Key = "TimeRemaining";
            ultraStatusPanel5.Padding = new System.Drawing.Size(4, 0);
            ultraStatusPanel5.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel5.Text = "45 m 22 sec";
            ultraStatusPanel5.ToolTipText = "Time remaining";
            ultraStatusPanel5.Width = 85;
            ultraStatusPanel5.WrapText = Infragistics.Win.DefaultableBoolean.False;
            appearance6.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.DisketTr;
            appearance6.ImageHAlign = Infragistics.Win.HAlign.Left;
            appearance6.TextHAlignAsString = "Left";
            ultraStatusPanel6.Appearance = appearance6;
            ultraStatusPanel6.Key = "StorageSpace";
            ultraStatusPanel6.Padding = new System.Drawing.Size(4, 0);
            ultraStatusPanel6.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel6.Text = "75 %";
            ultraStatusPanel6.ToolTipText = "Storage space";
            ultraStatusPanel6.Width = 55;
            ultraStatusPanel6.WrapText = Infragistics.Win.DefaultableBoolean.False;
            this.StatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel3,
            ultraStatusPanel4,
            ultraStatusPanel5,
            ultraStatusPanel6});
            this.StatusBar.Size = new System.Drawing.Size(952, 23);
            this.StatusBar.TabIndex = 5;
            // 
            // _TrafficForm_Toolbars_Dock_Area_Left
            // 
            this._TrafficForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TrafficForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(215)))));
            this._TrafficForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._TrafficForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TrafficForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 127);
            this._TrafficForm_Toolbars_Dock_Area_Left.Name = "_TrafficForm_Toolbars_Dock_Area_Left";
            this._TrafficForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 422);
            this._TrafficForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.ToolbarsManager;
            // 
            // ToolbarsManager
            // 
            this.ToolbarsManager.DesignerFlags = 1;
            this.ToolbarsManager.DockWithinContainer = this;
            this.ToolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ToolbarsManager.ShowFullMenusDelay = 500;
            this.ToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 2;
            ultraToolbar1.FloatingLocation = new System.Drawing.Point(325, 264);
            ultraToolbar1.FloatingSize = new System.Drawing.Size(474, 44);
            controlContainerTool1.ControlName = "RefreshRateEditor";
            controlContainerTool1.InstanceProps.Width = 120;
            buttonTool4.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool1,
            comboBoxTool2,
            controlContainerTool1,
            comboBoxTool3,
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4});
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Text = "Capture";
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 1;
            ultraToolbar2.FloatingLocation = new System.Drawing.Point(151, 237);
            ultraToolbar2.FloatingSize = new System.Drawing.Size(165, 40);
            ultraToolbar2.IsMainMenuBar = true;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4,
            popupMenuTool5});
            ultraToolbar2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar2.Text = "MainMenu";
            ultraToolbar3.DockedColumn = 0;
            ultraToolbar3.DockedRow = 0;
            controlContainerTool2.ControlName = "_startTimeEditor";
            controlContainerTool2.InstanceProps.Width = 178;
            controlContainerTool3.ControlName = "_endTimeEditor";
            controlContainerTool3.InstanceProps.Width = 173;
            ultraToolbar3.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            controlContainerTool2,
            controlContainerTool3});
            ultraToolbar3.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar3.Text = "Browse";
            this.ToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2,
            ultraToolbar3});
            appearance7.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Help;
            buttonTool5.SharedProps.AppearancesSmall.Appearance = appearance7;
            buttonTool5.SharedProps.Caption = "Help button";
            buttonTool5.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            popupMenuTool6.Settings.IsSideStripVisible = Infragistics.Win.DefaultableBoolean.False;
            popupMenuTool6.SharedProps.Caption = "File";
            buttonTool8.InstanceProps.IsFirstInGroup = true;
            buttonTool9.InstanceProps.IsFirstInGroup = true;
            popupMenuTool7.InstanceProps.IsFirstInGroup = true;
            buttonTool12.InstanceProps.IsFirstInGroup = true;
            popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            popupMenuTool7,
            buttonTool12});
            popupMenuTool8.SharedProps.Caption = "Edit";
            buttonTool16.InstanceProps.IsFirstInGroup = true;
            popupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16});
            popupMenuTool9.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Standard;
            popupMenuTool9.SharedProps.Caption = "Tools";
            buttonTool22.InstanceProps.IsFirstInGroup = true;
            popupMenuTool9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23});
            popupMenuTool10.SharedProps.Caption = "View";
            stateButtonTool1.Checked = true;
            stateButtonTool1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool2.Checked = true;
            stateButtonTool2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            comboBoxTool4.InstanceProps.IsFirstInGroup = true;
            stateButtonTool3.Checked = true;
            stateButtonTool3.InstanceProps.IsFirstInGroup = true;
            stateButtonTool3.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            popupMenuTool10.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool1,
            stateButtonTool2,
            comboBoxTool4,
            comboBoxTool5,
            comboBoxTool6,
            stateButtonTool3});
            popupMenuTool11.SharedProps.Caption = "Help";
            buttonTool25.InstanceProps.IsFirstInGroup = true;
            popupMenuTool11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool24,
            buttonTool25});
            appearance8.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.NewAnalysis;
            buttonTool26.SharedProps.AppearancesSmall.Appearance = appearance8;
            buttonTool26.SharedProps.Caption = "&New Flow Capture...";
            buttonTool26.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool26.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            appearance9.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Browse;
            buttonTool27.SharedProps.AppearancesSmall.Appearance = appearance9;
            buttonTool27.SharedProps.Caption = "&Open Flow Capture...";
            buttonTool27.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool27.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            appearance10.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.DisketTr;
            buttonTool28.SharedProps.AppearancesSmall.Appearance = appearance10;
            buttonTool28.SharedProps.Caption = "&Save Chart...";
            buttonTool28.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance11.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Print;
            buttonTool29.SharedProps.AppearancesSmall.Appearance = appearance11;
            buttonTool29.SharedProps.Caption = "&Print";
            buttonTool29.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool29.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            buttonTool30.SharedProps.Caption = "&Exit";
            buttonTool30.SharedProps.Shortcut = System.Windows.Forms.Shortcut.AltF4;
            appearance12.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Cut;
            buttonTool31.SharedProps.AppearancesSmall.Appearance = appearance12;
            buttonTool31.SharedProps.Caption = "Cu&t";
            buttonTool31.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool31.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            appearance13.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Copy;
            buttonTool32.SharedProps.AppearancesSmall.Appearance = appearance13;
            buttonTool32.SharedProps.Caption = "&Copy";
            buttonTool32.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool32.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            appearance14.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Paste;
            buttonTool33.SharedProps.AppearancesSmall.Appearance = appearance14;
            buttonTool33.SharedProps.Caption = "&Paste";
            buttonTool33.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool33.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            buttonTool34.SharedProps.Caption = "&Content...";
            buttonTool35.SharedProps.Caption = "&Close";
            appearance15.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Report;
            buttonTool36.SharedProps.AppearancesSmall.Appearance = appearance15;
            buttonTool36.SharedProps.Caption = "&Generate report...";
            appearance16.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.icon_netflow_16x16;
            buttonTool37.SharedProps.AppearancesSmall.Appearance = appearance16;
            buttonTool37.SharedProps.Caption = "&Stop Flow Capture";
            buttonTool37.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool37.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
            buttonTool38.SharedProps.Caption = "&Cisco Config Viewer";
            buttonTool39.SharedProps.Caption = "&Ping";
            buttonTool40.SharedProps.Caption = "Port Sca&nner";
            buttonTool41.SharedProps.Caption = "&Telnet";
            buttonTool42.SharedProps.Caption = "T&raceroute";
            appearance17.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.AppMap_Icon;
            buttonTool43.SharedProps.AppearancesSmall.Appearance = appearance17;
            buttonTool43.SharedProps.Caption = "Application &Mappings...";
            buttonTool43.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance18.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Keys;
            buttonTool44.SharedProps.AppearancesSmall.Appearance = appearance18;
            buttonTool44.SharedProps.Caption = "&SNMP Credentials";
            buttonTool44.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool4.Checked = true;
            stateButtonTool4.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool4.SharedProps.Caption = "Hide &Inbound Traffic";
            stateButtonTool4.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F9;
            stateButtonTool5.Checked = true;
            stateButtonTool5.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool5.SharedProps.Caption = "Hide &Outbound Traffic";
            stateButtonTool5.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F10;
            comboBoxTool7.SharedProps.Caption = "Period:";
            comboBoxTool7.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            comboBoxTool7.SharedProps.Width = 110;
            valueListItem1.DataValue = 5;
            valueListItem1.DisplayText = "5 min";
            valueListItem2.DataValue = 10;
            valueListItem2.DisplayText = "10 min";
            valueListItem3.DataValue = 15;
            valueListItem3.DisplayText = "15 min";
            valueListItem4.DataValue = 30;
            valueListItem4.DisplayText = "30 min";
            valueListItem5.DataValue = 45;
            valueListItem5.DisplayText = "45 min";
            valueListItem6.DataValue = 60;
            valueListItem6.DisplayText = "60 min";
            valueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6});
            comboBoxTool7.ValueList = valueList1;
            comboBoxTool8.SharedProps.Caption = "Display:";
            comboBoxTool8.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            comboBoxTool8.SharedProps.Width = 110;
            valueListItem7.DataValue = 2;
            valueListItem7.DisplayText = "Top 2";
            valueListItem8.DataValue = 5;
            valueListItem8.DisplayText = "Top 5";
            valueListItem9.DataValue = 10;
            valueListItem9.DisplayText = "Top 10";
            valueListItem10.DataValue = 20;
            valueListItem10.DisplayText = "Top 20";
            valueListItem11.DataValue = 50;
            valueListItem11.DisplayText = "Top 50";
            valueList2.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem7,
            valueListItem8,
            valueListItem9,
            valueListItem10,
            valueListItem11});
            comboBoxTool8.ValueList = valueList2;
            comboBoxTool9.SharedProps.Caption = "Units:";
            comboBoxTool9.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            comboBoxTool9.SharedProps.Width = 100;
            valueListItem12.DataValue = 0;
            valueListItem12.DisplayText = "Bytes";
            valueListItem13.DataValue = 1;
            valueListItem13.DisplayText = "Kilobits";
            valueListItem14.DataValue = 2;
            valueListItem14.DisplayText = "Kilobytes";
            valueListItem15.DataValue = 3;
            valueListItem15.DisplayText = "Megabits";
            valueListItem16.DataValue = 4;
            valueListItem16.DisplayText = "Megabytes";
            valueListItem17.DataValue = 5;
            valueListItem17.DisplayText = "Gigabits";
            valueListItem18.DataValue = 6;
            valueListItem18.DisplayText = "Gigabytes";
            valueList3.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem12,
            valueListItem13,
            valueListItem14,
            valueListItem15,
            valueListItem16,
            valueListItem17,
            valueListItem18});
            comboBoxTool9.ValueList = valueList3;
            buttonTool45.SharedProps.Caption = "&About Netflow Realtime...";
            buttonTool47.InstanceProps.IsFirstInGroup = true;
            popupMenuTool12.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool46,
            buttonTool47});
            buttonTool48.SharedProps.Caption = "Map port...";
            buttonTool49.SharedProps.Caption = "Open View";
            popupMenuTool13.SharedProps.Caption = "&Recent";
            controlContainerTool4.ControlName = "RefreshRateEditor";
            controlContainerTool4.SharedProps.Caption = "Refresh rate:";
            controlContainerTool4.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            controlContainerTool4.SharedProps.Width = 120;
            stateButtonTool6.Checked = true;
            stateButtonTool6.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonTool6.SharedProps.Caption = "Hide &Views Pane";
            stateButtonTool6.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F11;
            controlContainerTool5.ControlName = "_startTimeEditor";
            controlContainerTool5.SharedProps.Caption = "Start Time:";
            controlContainerTool5.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            controlContainerTool5.SharedProps.Width = 178;
            controlContainerTool6.ControlName = "_endTimeEditor";
            controlContainerTool6.SharedProps.Caption = "End Time:";
            controlContainerTool6.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            controlContainerTool6.SharedProps.Width = 173;
            appearance19.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.refreshSmall;
            buttonTool50.SharedProps.AppearancesSmall.Appearance = appearance19;
            buttonTool50.SharedProps.Caption = "Refresh";
            buttonTool50.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance20.FontData.Name = "Tahoma";
            appearance20.ForeColor = System.Drawing.Color.Black;
            appearance20.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.icon_interfaces_16x16;
            appearance20.ImageBackground = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.toolbar_gradient;
            buttonTool51.SharedProps.AppearancesSmall.Appearance = appearance20;
            appearance21.ImageBackground = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.toolbar_gradient_mo;
            buttonTool51.SharedProps.AppearancesSmall.HotTrackAppearance = appearance21;
            buttonTool51.SharedProps.Caption = "Monitor More NetFlow Interfaces";
            buttonTool51.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            this.ToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            popupMenuTool6,
            popupMenuTool8,
            popupMenuTool9,
            popupMenuTool10,
            popupMenuTool11,
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37,
            buttonTool38,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool42,
            buttonTool43,
            buttonTool44,
            stateButtonTool4,
            stateButtonTool5,
            comboBoxTool7,
            comboBoxTool8,
            comboBoxTool9,
            buttonTool45,
            popupMenuTool12,
            buttonTool48,
            buttonTool49,
            popupMenuTool13,
            controlContainerTool4,
            stateButtonTool6,
            controlContainerTool5,
            controlContainerTool6,
            buttonTool50,
            buttonTool51});
            this.ToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.Toolbar_ToolClicked);
            this.ToolbarsManager.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.Tool_ValueChanged);
            this.ToolbarsManager.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ToolbarsManager_BeforeToolDropdown);
            // 
            // _TrafficForm_Toolbars_Dock_Area_Right
            // 
            this._TrafficForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TrafficForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(215)))));
            this._TrafficForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._TrafficForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TrafficForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(952, 127);
            this._TrafficForm_Toolbars_Dock_Area_Right.Name = "_TrafficForm_Toolbars_Dock_Area_Right";
            this._TrafficForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 422);
            this._TrafficForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.ToolbarsManager;
            // 
            // _TrafficForm_Toolbars_Dock_Area_Top
            // 
            this._TrafficForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TrafficForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(215)))));
            this._TrafficForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._TrafficForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TrafficForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._TrafficForm_Toolbars_Dock_Area_Top.Name = "_TrafficForm_Toolbars_Dock_Area_Top";
            this._TrafficForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(952, 127);
            this._TrafficForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.ToolbarsManager;
            // 
            // _TrafficForm_Toolbars_Dock_Area_Bottom
            // 
            this._TrafficForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TrafficForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(215)))));
            this._TrafficForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._TrafficForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TrafficForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 549);
            this._TrafficForm_Toolbars_Dock_Area_Bottom.Name = "_TrafficForm_Toolbars_Dock_Area_Bottom";
            this._TrafficForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(952, 0);
            this._TrafficForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ToolbarsManager;
            // 
            // TrafficForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(952, 572);
            this.Controls.Add(this._startTimeEditor);
            this.Controls.Add(this._endTimeEditor);
            this.Controls.Add(this.RefreshRateEditor);
            this.Controls.Add(this.Form_Fill_Panel);
            this.Controls.Add(this._TrafficForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._TrafficForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._TrafficForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._TrafficForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.StatusBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(120, 120);
            this.Name = "TrafficForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Traffic";
            ((System.ComponentModel.ISupportInitialize)(this.RefreshRateEditor)).EndInit();
            this.Form_Fill_Panel.ResumeLayout(false);
            this.viewsTrafficSplitter.Panel1.ResumeLayout(false);
            this.viewsTrafficSplitter.Panel2.ResumeLayout(false);
            this.viewsTrafficSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._categoryViewTree)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlSplitControls.ResumeLayout(false);
            this.trafficControlsSplitter.Panel1.ResumeLayout(false);
            this.trafficControlsSplitter.Panel2.ResumeLayout(false);
            this.trafficControlsSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
