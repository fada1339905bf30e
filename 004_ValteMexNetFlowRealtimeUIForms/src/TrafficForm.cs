/*
 * Shows the inbound and outbound traffic of one interface, each in its own chart control fed by a
 * DataController that queries the data store for one direction. Selecting a node in the category
 * tree calls RefreshViews, which passes the node's category and value, the strategy's time window
 * and the display limit to both controllers and redraws them; it then resets chart titles, legend
 * filters and the tree's context menu. Toolbar clicks and value changes are handled here first and
 * then raised again as ToolClicked and ToolValueChanged. Layout and toolbar choices live in one
 * static settings object: they are loaded in OnLoad and saved in OnClosed. Several members marshal
 * to the UI thread with Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CredentialSetManager;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ValteMex.Common.Utility;
using ValteMex.Logging;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlow.Processing;
using ValteMex.NetFlowRealtime.UI.Charting;
using ValteMex.NetFlowRealtime.UI.Forms.DisplayFilters;
using ValteMex.NetFlowRealtime.UI.Reports;
using ValteMex.NetFlowRealtime.UI.Resources;
using IDisplayDataFilter = ControlTraffic.IDisplayDataFilter;
using TrafficControl = ControlTraffic.ControlTraffic;


namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Displays NetFlow data for the user
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="suppresed by KL-Feb.07.2008")]
    internal partial class TrafficForm : Form, INetFlowView
    {
        /// <summary>
        /// Used for block-scoped logging and error reporting in SetDataControllerInfo and
        /// UpdateViews.
        /// </summary>
        private static readonly Log _log = new Log();
        /// <summary>
        /// Holds every form built through the strategy constructor: the form is added there and
        /// removed in OnClosed. TrafficForms exposes it read-only.
        /// </summary>
        private static List<TrafficForm> _openForms = new List<TrafficForm>();
        /// <summary>
        /// One static instance is shared by all forms. Each SaveSettings overwrites every field, so
        /// the form closed last decides what is stored.
        /// </summary>
        private static TrafficFormSettings _settings = new TrafficFormSettings();
        /// <summary>
        /// This one instance is both the grid filter for the Protocol column and the legend filter
        /// when the Protocols root node is selected.
        /// </summary>
        private readonly ProtocolDisplayFilter _protocolFilter = new ProtocolDisplayFilter();
        private INetFlowDataStore mNetFlowStore;
        private IServiceRegistry mServiceRegistry;
        /// <summary>
        /// Index 0 is the inbound controller and index 1 the outbound one. The list stays null on a
        /// form made with the parameterless constructor.
        /// </summary>
        private List<DataController> mControllers;
        /// <summary>
        /// Filled in the strategy constructor, inbound first and then outbound, and exposed through
        /// TrafficViews.
        /// </summary>
        private List<ControlTraffic.ITrafficControlView> mTrafficViews;
        /// <summary>
        /// Supplies the data store and the query window, receives this view in OnLoad and is
        /// disposed with the form.
        /// </summary>
        private INetFlowViewStrategy _strategy;
        /// <summary>
        /// Stays true until OnShown. RefreshViews returns early while it is set, so the toolbar
        /// values assigned in LoadSettings (which fire Tool_ValueChanged) do not query data before
        /// the form is visible.
        /// </summary>
        private bool mIsLoading = true;
        private RecentFilesMenuHelper _menuHelper;
        /// <summary>
        /// Created in CreateFilters. One instance serves the Application, SourcePort and DestPort
        /// columns, and ApplyLegendFilters resets its Protocol on each selection change.
        /// </summary>
        private ServiceDisplayFilter _portsFilter;
        #region INetFlowView Members

        /// <summary>
        /// Raised after Toolbar_ToolClicked has done its own handling, with the tool key. It is
        /// raised for every key, including keys that handler ignores.
        /// </summary>
        public event EventHandler<ToolEventArgs> ToolClicked;
        public event EventHandler<ToolEventArgs> ToolValueChanged;

        /// <summary>
        /// Forwards to Form.Closing, so INetFlowView subscribers get the same cancelable event that
        /// OnClosing passes through base.OnClosing.
        /// </summary>
        event CancelEventHandler INetFlowView.Closing
        {
            add
            {
                Closing += value;
            }
            remove
            {
                Closing -= value;
            }
        }

        public INetFlowDataStore NetFlowDataStore
        {
            get
            {
                return mNetFlowStore;
            }
        }

        #endregion

        public static IList<TrafficForm> TrafficForms
        {
            get
            {
                // AsReadOnly wraps the live list rather than copying it, so the wrapper shows
                // forms opened or closed after it was taken.
                return _openForms.AsReadOnly();
            }
        }

        /// <summary>
        /// Returns the start time for the current query based on the "Period" timespan selected 
        /// by the use from the toolbar
        /// </summary>
        public DateTime StartTime
        {
            // Delegated to the strategy. The form computes no window of its own, and these getters
            // need a form built with the strategy constructor.
            get { return _strategy.StartTime; }
        }

        /// <summary>
        /// Returns the end time for the current query based on current time
        /// </summary>
        public DateTime EndTime
        {
            get { return _strategy.EndTime; }
        }

        public int RefreshRate
        {
            // The designer gives this editor a Minimum of 1 and no decimal places. The setter
            // throws ArgumentOutOfRangeException outside the editor's range, and any change fires
            // RefreshRateEditor_ValueChanged.
            get { return Convert.ToInt32(RefreshRateEditor.Value); }
            set { RefreshRateEditor.Value = value; }
        }

        public int DisplayPeriod
        {
            get 
            {
                // Reads the selected item's DataValue, which is in minutes (5 to 60 in the
                // designer list). The unboxing cast needs an item to be selected.
                var periodTool = GetTool<ComboBoxTool>("Period");
                return (int)periodTool.Value;
            }
            set
            {
                var periodTool = GetTool<ComboBoxTool>("Period");
                // Assigning the value fires ToolValueChanged, and Tool_ValueChanged then calls
                // RefreshViews (a no-op while mIsLoading is set).
                periodTool.Value = value;
            }
        }

        public int DisplayLimit
        {
            get
            {
                // DataValue is the row limit passed to the controllers; for example "Top 10"
                // yields 10.
                var displayTool = GetTool<ComboBoxTool>("Display");
                return (int) displayTool.Value;
            }
            set
            {
                var displayTool = GetTool<ComboBoxTool>("Display");
                displayTool.Value = value;
            }
        }

        public UnitType DisplayUnits
        {
            get
            {
                var unitsTool = GetTool<ComboBoxTool>("Units");
                // The Units list stores 0 to 6, from Bytes to Gigabytes, and the number is cast
                // straight to UnitType. For example "Megabits" gives (UnitType)3, so this relies
                // on UnitType's numeric values following the same order.
                return (UnitType)Convert.ToInt32(unitsTool.Value);
            }
            set
            {
                var unitsTool = GetTool<ComboBoxTool>("Units");
                unitsTool.Value = (int)value;
            }
        }

        private bool InboundTrafficPaneCollapsed
        {
            // The getter reads the splitter, while the setter changes only the state button, where
            // Checked means the pane is shown.
            get { return trafficControlsSplitter.Panel1Collapsed; }
            set
            {
                var tool = GetTool<StateButtonTool>("Inbound Traffic");
                tool.Checked = !value;
            }
        }

        private bool OutboundTrafficPaneCollapsed
        {
            get { return trafficControlsSplitter.Panel2Collapsed; }
            set
            {
                var tool = GetTool<StateButtonTool>("Outbound Traffic");
                tool.Checked = !value;
            }
        }

        private bool ViewsPaneCollapsed
        {
            get
            {
                // Unlike the traffic panes, this state is read from the button and not from the
                // splitter.
                var button = GetTool<StateButtonTool>("Views");
                return !button.Checked;
            }
            set
            {
                var button = GetTool<StateButtonTool>("Views");
                button.Checked = !value;
            }
        }

        public TrafficForm()
        {
            // Only builds the designer controls. Strategy, controllers and filters are set up by
            // the other constructor.
            InitializeComponent();
        }

        /// <summary>
        /// The order of steps matters. The store must come from the strategy before the registry
        /// and the controllers use it, and the registry must exist before the tree and
        /// CreateFilters use it.
        /// </summary>
        public TrafficForm(INetFlowViewStrategy strategy) : this()
        {
            _strategy = strategy;
            mTrafficViews = new List<ControlTraffic.ITrafficControlView>();
            mTrafficViews.Add(controlTrafficIn);
            mTrafficViews.Add(controlTrafficOut);
            mNetFlowStore = strategy.NetFlowDataStore;
            mServiceRegistry = new ServiceRegistry(mNetFlowStore);
        
            _categoryViewTree.Initialize(mServiceRegistry);
            InitializeDataControllers(strategy.InterfaceIndex);
            CreateFilters();
            
            _openForms.Add(this);
            // Looks up the "Recent" popup menu by key; the as cast yields null if that tool were
            // of another type.
            _menuHelper = new RecentFilesMenuHelper(ToolbarsManager.Tools["Recent"] as PopupMenuTool); 
        }

        /// <summary>
        /// Creates one query service per direction on the same SNMP interface index and binds each
        /// to its chart. The null guard makes any later call a no-op.
        /// </summary>
        private void InitializeDataControllers(int snmpIndex)
        {
            if (mControllers == null)
            {
                mControllers = new List<DataController>();
                
                var query = mNetFlowStore.GetQueryService();
                query.InterfaceIndex = snmpIndex;
                query.TrafficDirection = TrafficDirection.In;
                var inDataController = new DataController(query, controlTrafficIn);
                mControllers.Add(inDataController);
                
                var outQuery = mNetFlowStore.GetQueryService();
                outQuery.InterfaceIndex = snmpIndex;
                outQuery.TrafficDirection = TrafficDirection.Out;
                var outDataController = new DataController(outQuery, controlTrafficOut);
                mControllers.Add(outDataController);
            }
        }

        private void SetChartTitles(string title)
        {
            controlTrafficOut.ChartTitle = title;
            controlTrafficIn.ChartTitle = title;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // From this point RefreshViews queries data.
            mIsLoading = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Settings are applied first, so the toolbar values are set before the strategy is
            // given the view; both charts are then cleared until a category is selected.
            base.OnLoad(e);
            LoadSettings();
            _strategy.NetFlowView = this;
            CleanDataDisplay();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Leaves the static list before saving, so TrafficForms no longer reports a closed
            // form.
            _openForms.Remove(this);
    
            SaveSettings();
            base.OnClosed(e);
        }

        private void LoadSettings()
        {
            _settings.LoadFormSettings(this);
            ViewsPaneCollapsed = _settings.ViewsPaneCollapsed;
            InboundTrafficPaneCollapsed = _settings.InboundTrafficCollapsed;
            OutboundTrafficPaneCollapsed = _settings.OutboundTrafficCollapsed;
            // All four positions share one try block, so the first out-of-range value also skips
            // the ones after it. For example, a bad ChartSplitterPosition leaves the views
            // splitter and both chart splitters at their designer defaults.
            try
            {
                trafficControlsSplitter.SplitterDistance = _settings.ChartSplitterPosition;
                viewsTrafficSplitter.SplitterDistance = _settings.ViewSplitterPosition;
                
                controlTrafficOut.SplitterDistance = _settings.OutboundTrafficSplitterPosition;
                controlTrafficIn.SplitterDistance = _settings.InboundTrafficSplitterPosition;
            }
            catch (InvalidOperationException)
            {
                   // This will throw if the range on the setting is outside of the possible
                // positions for the control.  The default will be used in that case.
            }
            // Each assignment fires the same change events as user input, but data is not fetched
            // yet because mIsLoading is still true.
            DisplayLimit = _settings.DisplayLimit;
            RefreshRate = _settings.RefreshRate;
            DisplayPeriod = _settings.DisplayPeriod;
            DisplayUnits = _settings.UnitDisplay;
        }

        private void SaveSettings()
        {
            _settings.FormLocation = Location;
            // Stores ClientSize, not Size, so the stored value leaves out the window borders.
            _settings.FormSize = ClientSize;
            _settings.ViewsPaneCollapsed = ViewsPaneCollapsed;
            _settings.InboundTrafficCollapsed = InboundTrafficPaneCollapsed;
            _settings.OutboundTrafficCollapsed = OutboundTrafficPaneCollapsed;
            _settings.InboundTrafficSplitterPosition = controlTrafficIn.SplitterDistance;
            _settings.OutboundTrafficSplitterPosition = controlTrafficOut.SplitterDistance;
            _settings.ViewSplitterPosition = viewsTrafficSplitter.SplitterDistance;
            _settings.ChartSplitterPosition = trafficControlsSplitter.SplitterDistance;
            _settings.DisplayLimit = DisplayLimit;
            _settings.RefreshRate = RefreshRate;
            _settings.DisplayPeriod = DisplayPeriod;
            _settings.UnitDisplay = DisplayUnits;

            // The form-level data is written into the settings object first, and Save then
            // persists it.
            _settings.SaveSettings(this);
            _settings.Save();
        }

        private void ControlTraffic_CloseClicked(object sender, EventArgs e)
        {
            // The sender is compared with each chart control; a sender that is neither is ignored.
            if(sender.Equals(controlTrafficOut))
            {
                OutboundTrafficPaneCollapsed = true;
            }
            else if (sender.Equals(controlTrafficIn))
            {
                InboundTrafficPaneCollapsed = true;
            }
        }

        /// <summary>
        /// Acts only on an Applications node at tree level 2 or deeper whose Value is a
        /// ServiceInfo. This matches the level &gt; 1 test UpdateContextMenu uses to show "Map
        /// port...".
        /// </summary>
        private void MapPort()
        {
            ICategoryNode node = _categoryViewTree.SelectedNode;
            if (node == null || node.Category !=  NetFlowDataCategory.Applications ||
                ((UltraTreeNode)node).Level < 2)
            {
                return;
            }
            ServiceInfo data = node.Value as ServiceInfo;
            if (data == null)
            {
                return;
            }

            using (ApplicationMappingShortForm form = new ApplicationMappingShortForm(data, false))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                ServiceInfo service = form.PortData;
                // A new service-ports row is filled from the dialog's result. Adding it can throw
                // ConstraintException when the table already holds a matching entry.
                var row = mServiceRegistry.Data.NewServicePortsInfo();

                row.Port = service.Port;
                row.Protocol = (int)service.Protocol;
                row.ServiceName = service.ServiceName;
                try
                {
                    mServiceRegistry.Data.AddServicePortsInfo(row);
                    mServiceRegistry.Save();
                    // The node's data and text change only after the row is added and saved. On
                    // ConstraintException the node is left as it was and the existing service is
                    // reported instead.
                    data.ServiceName = service.ServiceName;
                    node.Text = ApplicationsCategoryNode.GetTextForNode(mServiceRegistry, service.Port, service.Protocol);
                }
                catch (ConstraintException)
                {
                    ApplicationMappingForm.DisplaySerivceExistsAlert(this, service);
                }
            }
        }

        private void BrowseForFile()
        {
            string filename;
            FileHelper.BrowseForCaptureFile(this, out filename);
        }

        /// <summary>
        /// Two dialogs in turn: which chart to save (index 0 is inbound, anything else outbound),
        /// then the file name. Cancelling either one saves nothing.
        /// </summary>
        private void SaveChart()
        {
            int chartIndex = 0;
            using (ChartSelectionForm selectForm = new ChartSelectionForm())
            {
                selectForm.Caption = Strings.ChartToSave;
                if (selectForm.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                chartIndex = selectForm.CheckedIndex;
            }
            string location = null;
            int filterIndex = 0;
            using (SaveFileDialog save = new SaveFileDialog())
            {
                save.InitialDirectory = DirectoryHelper.MyDocumentsLocation;
                save.Filter = Strings.ImageSaveFileFilter;
                save.FilterIndex = 1;

                if (save.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                location = save.FileName;
                filterIndex = save.FilterIndex;
            }
            // FilterIndex is 1-based and picks the format: 1 Bmp, 2 Jpeg, 3 Png, 4 Gif. Any other
            // index keeps Bmp. This relies on ImageSaveFileFilter listing its entries in that
            // order; for example, choosing the third entry saves a Png.
            TrafficControl currentControl = chartIndex == 0 ? controlTrafficIn : controlTrafficOut;
            ImageFormat imageType = ImageFormat.Bmp;
            switch (filterIndex)
            {
                case 1:
                    imageType = ImageFormat.Bmp;
                    break;

                case 2:
                    imageType = ImageFormat.Jpeg;
                    break;

                case 3:
                    imageType = ImageFormat.Png;
                    break;

                case 4:
                    imageType = ImageFormat.Gif;
                    break;
            }
            currentControl.SaveChartImage(location, imageType);
        }

        private TrafficControl GetFocusedTrafficControl()
        {
            // Returns null when neither chart has focus, which CopyEnabled reads as "no chart to
            // copy".
            TrafficControl currentControl = null;
            if (controlTrafficIn.Focused)
            {
                currentControl = controlTrafficIn;
            }
            else if (controlTrafficOut.Focused)
            {
                currentControl = controlTrafficOut;
            }
            return currentControl;
        }

        private void Print()
        {
            using (var dialog = new PrintDialog())
            {     
                // A single dialog's PrinterSettings are used to print both charts, inbound first.
                DialogResult result = dialog.ShowDialog();
                if (result != DialogResult.OK)
                {
                    return;
                }
                controlTrafficIn.PrintGraph(dialog.PrinterSettings);
                controlTrafficOut.PrintGraph(dialog.PrinterSettings);
            }
        }

        private void ToggleViewsPane()
        {
            // The new state is the opposite of the current one. The caption then offers the
            // reverse action, so a collapsed pane shows the ShowViewsPane text.
            bool isCollapsed = !viewsTrafficSplitter.Panel1Collapsed;
            viewsTrafficSplitter.Panel1Collapsed = isCollapsed;
            var tool = GetTool<ToolBase>("Views");
            if (tool != null)
            {
                tool.SharedProps.Caption = isCollapsed ?
                    Strings.ShowViewsPane : Strings.HideViewsPane;
            }   
        }

        #region "Changes to: Move the Inbound Traffic Chart Panel on top and hide the close button on the Outbound Traffic Pane"

        private void ToggleTrafficOut()
        {
            // collapsed is the state before the flip. For example, with the outbound pane shown
            // (false), it collapses, the inbound close button is hidden and the "Inbound Traffic"
            // button is disabled, so the one chart left cannot also be hidden.
            bool collapsed = trafficControlsSplitter.Panel2Collapsed;
            trafficControlsSplitter.Panel2Collapsed = !collapsed;
            // if toggling the other pane to be hidden, hide the close button since there will only be one.
            controlTrafficIn.CloseButtonVisible = collapsed;
            var tool = GetTool<StateButtonTool>("Inbound Traffic");
            tool.SharedProps.Enabled = collapsed;
            tool = GetTool<StateButtonTool>("Outbound Traffic");
            // The caption follows the new state: after hiding it reads ShowOutboundTraffic, after
            // showing it reads HideOutboundTraffic.
            tool.SharedProps.Caption = !collapsed ?
                Strings.ShowOutboundTraffic : Strings.HideOutboundTraffic;        
        }

        private void ToggleTrafficIn()
        {
            // Mirror of ToggleTrafficOut for the top pane. Hiding the inbound chart hides the
            // outbound close button and disables the "Outbound Traffic" button.
            bool collapsed = trafficControlsSplitter.Panel1Collapsed;
            trafficControlsSplitter.Panel1Collapsed = !collapsed;
            // if toggling the other pane to be hidden, hide the close button since there will only be one.
            controlTrafficOut.CloseButtonVisible = collapsed;
            var tool = GetTool<StateButtonTool>("Outbound Traffic");
            tool.SharedProps.Enabled = collapsed;
            tool = GetTool<StateButtonTool>("Inbound Traffic");
            tool.SharedProps.Caption = !collapsed ?
                Strings.ShowInboundTraffic : Strings.HideInboundTraffic;
        }
        #endregion

        private void DisplayApplicationMappings()
        {
            using (ApplicationMappingForm form = new ApplicationMappingForm(mServiceRegistry))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {       
                    // DataSet.GetChanges returns null when nothing was edited, so OK with no edits
                    // neither saves nor rebuilds the Applications tree nodes.
                    if (mServiceRegistry.Data.GetChanges() != null)
                    {
                        mServiceRegistry.Save();
                        var node = _categoryViewTree.GetTopLevelNode(NetFlowDataCategory.Applications) as ApplicationsCategoryNode;
                        if (node != null)
                        {
                            node.SyncWith(mServiceRegistry);
                        }
                    }
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The configuration form is shown only when no Closing handler cancelled the close.
            base.OnClosing(e);
            if (!e.Cancel)
            {
                ConfigurationForm.Instance.Show();
            }
        }

        private void SetDataControllerInfo<T>(NetFlowDataCategory category, T data)
        {
            using(_log.Block())
            {
                try
                {
                    // The window is read once, so both controllers query the same start and end.
                    // Any exception is logged and not shown, and the charts keep their previous
                    // data.
                    var end = EndTime;
                    var start = StartTime;
                    mControllers.ForEach(controller => controller.SetQueryData(category, data, DisplayLimit, start, end));
                }
                catch (Exception ex)
                {
                    _log.Error("Error retreiving data", ex);
                }
            }
        }

        private void UpdateViews()
        {
            using (_log.Block())
            {
                try
                {
                    // An exception from the first controller stops the second from refreshing; it
                    // is only logged.
                    mControllers.ForEach(controller => controller.RefreshView());
                }
                catch (Exception ex)
                {
                    _log.Error("Error retreiving data", ex);
                }

            }
        }

        public void RefreshViews()
        {
            // Ignored until OnShown, so settings and strategy setup during load cause no queries.
            if (mIsLoading)
            {
                return;
            }
            // Passes the new query parameters to the controllers before redrawing them.
            SetControllerInfo();
            UpdateViews();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="suppresed by KL-Feb.07.2008")]
        private void SetControllerInfo()
        {
            ICategoryNode node = _categoryViewTree.SelectedNode;
            if (node == null)
            {
                return;
            }
            // A category not listed here, such as None, leaves the controllers' previous query in
            // place.
            switch (node.Category)
            {
                case NetFlowDataCategory.Applications:
                    // For application nodes a ServiceInfo value is replaced by its port number
                    // before it is passed to the controllers. Other values, and all other
                    // categories, are passed as they are.
                    object data = node.Value;
                    if (data is ServiceInfo)
                    {
                        data = (data as ServiceInfo).Port;
                    }
                    SetDataControllerInfo(NetFlowDataCategory.Applications, data);
                    break;

                case NetFlowDataCategory.Conversations:
                    SetDataControllerInfo(NetFlowDataCategory.Conversations, node.Value);
                    break;

                case NetFlowDataCategory.Domains:
                    SetDataControllerInfo(NetFlowDataCategory.Domains, node.Value);
                    break;

                case NetFlowDataCategory.Endpoints:
                    SetDataControllerInfo(NetFlowDataCategory.Endpoints, node.Value);
                    break;

                case NetFlowDataCategory.Protocols:
                    SetDataControllerInfo(NetFlowDataCategory.Protocols, node.Value);
                    break;
            }
        }

        private void CleanDataDisplay()
        {
            // Empties both charts. OnLoad calls this so nothing is shown before a category is
            // selected.
            mControllers.ForEach(ClearTrafficView); 
        }

        private static void ClearTrafficView(DataController controller)
        {
            controller.ClearView();
        }

        public string GetProtocol()
        {
            //The default protocol for this application will always be TCP since both the traffic forms and 
            //the ConfigurationForm have their own protocol settings that are never allowed to differ from 
            //each other at runtime.
            return "TCP";
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="suppresed by KL-Feb.07.2008")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="suppresed by KL-Feb.07.2008")]
        private void Toolbar_ToolClicked(object sender, ToolClickEventArgs e)
        {
            // Keys are the ToolbarsManager tool keys, not the captions; for example the "Stop Flow
            // Capture" caption has the key "Stop Analysis".
            switch (e.Tool.Key)
            {
                case "New Analysis...":
                    ConfigurationForm form = ConfigurationForm.Instance;
                    form.Show();
                    break;

                case "Open Analysis File":
                        BrowseForFile();
                    break;

                case "Save Chart":
                        SaveChart();
                    break;

                case "Print":
                        Print();
                    break;

                case "Content":
                case "Help":
                        DisplayHelp();
                    break;

                case "Exit":
                        DoExit();
                    break;

                case "Cut":
                        DoCut();
                    break;

                case "Copy":
                        DoCopy();
                    break;

                case "Close":
                    Close();
                    break;

                case "Generate report...":
                        GenerateReport();
                    break;

                case "Cisco Config Viewer":
                case "Ping":
                case "Port Scanner":
                case "Telnet":
                case "Traceroute":
                case "NetFlow Configurator":
                    // The tool key itself is the name ToolLauncher receives.
                    LaunchTool(e.Tool.Key);
                    break;

                case "Application Mappings":
                    DisplayApplicationMappings();
                    break;

                case "SNMP Credentials":
                    CredentialManager manager = new CredentialManager();
                    manager.ShowCredentialsManager();
                    break;

                case "Inbound Traffic":
                    ToggleTrafficIn();
                    break;

                case "Outbound Traffic":
                    ToggleTrafficOut();
                    break;

                case "About":
                    AboutSWLauncher about = new AboutSWLauncher();
                    about.ShowDialog();
                    break;

                case "Map port...":
                    MapPort();
                    break;

                case "Open View":
                    // Starts editing on the tree through its own action, with no shift or ctrl
                    // modifiers.
                    _categoryViewTree.PerformAction(UltraTreeAction.EnterEditMode, false, false);
                    break;

                case "Views":
                    ToggleViewsPane();
                    break;

                case "Refresh":
                    RefreshViews();
                    break;
                case "MonitorMoreButton":
                    // Opens the page with the shell's default handler for the link.
                    System.Diagnostics.Process.Start("http://www.fabrikam.example/products/freetools/netflow_analyzer/monitor_more_interfaces.aspx?CMP=OTC-IP_NA_MMI_LP");
                    break;
            }

            // Runs after the local handling, so subscribers see the pane and dialog state that the
            // click produced.
            RaiseToolClicked(e.Tool.Key);
        }

        private void RaiseToolClicked(string tool)
        {
            if (ToolClicked != null)
            {
                ToolClicked(this, new ToolEventArgs(tool));
            }
        }

        private void RaiseToolValueChanged(string tool)
        {
            if (ToolValueChanged != null)
            {
               ToolValueChanged(this, new ToolEventArgs(tool));
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification="suppresed by KL-Feb.07.2008")]
        private void GenerateReport()
        {
            // A report needs a selected category; without one the user is told so and no dialog
            // opens.
            if (_categoryViewTree.SelectedCategory == NetFlowDataCategory.None)
            {
                MessageBox.Show(this, Messages.ReportNoCategorySelected,
                                Application.ProductName, MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }
            string saveFileName;
            using (SaveFileDialog sfdialog = new SaveFileDialog())
            {
                // With AddExtension and DefaultExt set, a name typed without an extension gets
                // .htm appended.
                sfdialog.DefaultExt = "htm";
                sfdialog.CheckPathExists = true;
                sfdialog.OverwritePrompt = true;
                sfdialog.AddExtension = true;
                sfdialog.Filter = Strings.ReportsFilter;

                if (sfdialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                saveFileName = sfdialog.FileName;
            }

            ReportGenerator reportGenerator = new ReportGenerator(this);
            reportGenerator.Title = Text;

            // The target folder is created if needed before export. Only access and I/O failures
            // are turned into an error message; other exceptions propagate.
            DirectoryHelper.EnsureDirectoryExists(Path.GetDirectoryName(saveFileName));
            try
            {
                reportGenerator.ExportTo(saveFileName);
            }
            catch (UnauthorizedAccessException e)
            {
                string msg = string.Format(Messages.ErrorGeneratingReport, e.Message);
                DisplayError(msg);
            }
            catch (IOException e)
            {
                string msg = string.Format(Messages.ErrorGeneratingReport, e.Message);
                DisplayError(msg);
            }
        }

        private void DisplayError(string msg)
        {
            MessageBox.Show(this, msg, 
                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static void LaunchTool(string tool)
        {
            // Tools are started with an empty argument string.
            ToolLauncher.Execute(tool, string.Empty);        
        }

        private void DisplayHelp()
        {
            FileHelper.OpenHelp();
        }

        private void DoCut()
        {
            // Puts the active node's text on the clipboard; the node itself is not changed.
            if(_categoryViewTree.ActiveNode != null)
            {
                Clipboard.SetText(_categoryViewTree.ActiveNode.Text);
            }
        }

        private static void DoExit()
        {
            // Closes the shared configuration form instance rather than this form.
            ConfigurationForm.Instance.Close();    
        }

        private void DoCopy()
        {
            // Order of precedence: the focused refresh-rate editor, then the focused tree's active
            // node, and otherwise a prompt for which chart (0 inbound, else outbound) to copy.
            if (RefreshRateEditor.Focused)
            {
                Clipboard.SetText(RefreshRate.ToString());
            }
            else if(_categoryViewTree.Focused && _categoryViewTree.ActiveNode != null)
            {
                Clipboard.SetText(_categoryViewTree.ActiveNode.Text);
            }
            else
            {
                int chartIndex;
                using (ChartSelectionForm selectForm = new ChartSelectionForm())
                {
                    selectForm.Caption = Strings.ChartToClipboard;
                    if (selectForm.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    chartIndex = selectForm.CheckedIndex;
                }

                if (chartIndex == 0)
                {
                    controlTrafficIn.DoCopy();
                }
                else
                {
                    controlTrafficOut.DoCopy();
                }
            }
        }

        private void Tool_ValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e) 
        {
            // Display and Period change what is queried, so they refetch. Units only changes how
            // the charts format existing data, so no query runs.
            switch (e.Tool.Key)
            {
                case "Display":
                case "Period":
                    RefreshViews();
                    break;

                case "Units":
                    UpdateUnits();
                    break;
            }
            // Raised for every key, including ones not handled above.
            RaiseToolValueChanged(e.Tool.Key);
        }

        private void UpdateUnits()
        {
            UnitType unitDisplay = DisplayUnits;
            controlTrafficIn.UnitDisplay = unitDisplay;
            controlTrafficOut.UnitDisplay = unitDisplay;
        }

        private T GetTool<T>(string name) where T : class
        {
            // Returns null when the key is absent or the tool is not of type T. Callers that
            // dereference the result directly rely on the designer having registered that key.
            T tool = null;
            var index = ToolbarsManager.Tools.IndexOf(name);
            if (index >= 0)
            {
                tool = ToolbarsManager.Tools[index] as T;
            }
            return tool;
        }

        private void RefreshRateEditor_ValueChanged(object sender, EventArgs e)
        {
            // The editor is hosted by the "Refresh rate" container tool, so the change is raised
            // under that tool's key.
            RaiseToolValueChanged("Refresh rate");
        }

        private void ToolbarsManager_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            // Runs just before a menu opens, so enablement reflects the focus and selection at
            // that moment. Paste and Cut are always disabled in the Edit menu.
            if(e.Tool.Key == "Edit")
            {
                ToolbarsManager.Tools["Copy"].SharedProps.Enabled = CopyEnabled();
                ToolbarsManager.Tools["Paste"].SharedProps.Enabled = false;
                ToolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
            }
            else if (e.Tool.Key == "File")
            {
                // Save Chart is offered only when a tree node is selected.
                ToolbarsManager.Tools["Save Chart"].SharedProps.Enabled = 
                    _categoryViewTree.SelectedNode != null;
            }
        }

        private bool CopyEnabled()
        {
            TrafficControl control = GetFocusedTrafficControl();
            // Since && binds tighter than ||, this is true when a chart has focus, or when the
            // tree is enabled and has an active node.
            return control != null || 
                _categoryViewTree.Enabled && 
                _categoryViewTree.ActiveNode != null;
        }

        private void CreateFilters()
        {
            // Needs mServiceRegistry, so it must run after the registry is built in the
            // constructor. Both charts share every filter instance.
            _portsFilter = new ServiceDisplayFilter(mServiceRegistry);
            AddGridFilter("Application", _portsFilter);
            AddGridFilter("SourcePort", _portsFilter);
            AddGridFilter("DestPort", _portsFilter);
            AddGridFilter("Protocol", _protocolFilter);
            AddGridFilter("Traffic", new TrafficDisplayFilter());
        }

        private void AddGridFilter(string columnName, IDisplayDataFilter filter)
        {
            controlTrafficIn.SetDisplayFilter(columnName, filter);
            controlTrafficOut.SetDisplayFilter(columnName, filter);
        }

        private void SetLegendFilter(ControlTraffic.ILabelFilter<string> filter)
        {
            controlTrafficIn.SetLegendFilter(filter);
            controlTrafficOut.SetLegendFilter(filter);
        }

        private void ClearLegendFilter()
        {
            controlTrafficIn.ClearLegendFilter();
            controlTrafficOut.ClearLegendFilter();
        }

        #region ITrafficForm Members

        public IList<ControlTraffic.ITrafficControlView> TrafficViews
        {
            get
            {
                return  mTrafficViews;
            }
        }

        public ICategoryPaneView CategoryView
        {
            get
            {
                return _categoryViewTree;
            }
        }

        public void DisplayCaptureControls(bool visible)
        {

            // Invoke blocks until the UI thread has run the same call, so callers return only
            // after the controls are updated.
            if (this.InvokeRequired)
            {
                MethodInvoker del = delegate
                                        { DisplayCaptureControls(visible); };
                this.Invoke(del);

                return;
            }

            // visible also decides whether the controllers add the current time to their queries.
            mControllers.ForEach(controller => controller.AppendCurrentTime = visible);         
            
            GetTool<ToolBase>("Stop Analysis").SharedProps.Visible = visible;
            GetTool<ToolBase>("Period").SharedProps.Visible = visible;
            GetTool<ToolBase>("Refresh rate").SharedProps.Visible = visible;
            StatusBar.Panels["StorageSpace"].Visible = visible;
            StatusBar.Panels["TimeRemaining"].Visible = visible;
            StatusBar.Panels["TrafficIn"].Visible = visible;
            StatusBar.Panels["TrafficOut"].Visible = visible;

            // The Capture toolbar is made visible whichever value is passed; only the tools and
            // status panels above follow visible.
            var index = ToolbarsManager.Toolbars.IndexOf("Capture");
            if (index >= 0)
            {
                ToolbarsManager.Toolbars[index].Visible = true;
            }          
        }

        public void DisplayDateControls(bool visible)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker del = delegate { DisplayDateControls(visible); };
                this.Invoke(del);
                return;
            }

            ToolbarsManager.Toolbars["Browse"].Visible = visible;
            // Whatever visible is, date browsing turns off AppendCurrentTime on both controllers.
            mControllers.ForEach(controller => controller.AppendCurrentTime = false);
        }

        public DateTime MaxTime
        {
            get
            {
                return _endTimeEditor.Value;
            }
            set
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker del = delegate { MaxTime = value; };
                    this.Invoke(del);
                    return;
                }

                // A value later than DateTimePicker.MaxDateTime is replaced by that limit. Both
                // pickers get the same MaxDate, and the end picker jumps to it, which raises
                // "EndTime" through DateTime_ValueChanged.
                DateTime maxDate = GetMinDate(DateTimePicker.MaxDateTime, value);   
                _endTimeEditor.MaxDate = maxDate;
                _startTimeEditor.MaxDate = maxDate;
                _endTimeEditor.Value = maxDate; 
            }
        }

        public DateTime MinTime
        {
            get
            {
                return _startTimeEditor.Value;
            }
            set
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker del = delegate { MinTime = value; };
                    this.Invoke(del);
                    return;
                }

                // A value earlier than DateTimePicker.MinDateTime is replaced by that limit. Both
                // pickers share the lower bound, and the start picker moves to it, which raises
                // "StartTime".
                DateTime minDate = GetMaxDate(DateTimePicker.MinDateTime, value);
                _endTimeEditor.MinDate = minDate;
                _startTimeEditor.MinDate = minDate;
                _startTimeEditor.Value = minDate;  
            }
        }

        public void SetStatusBarText(string panelName, string text)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker del = delegate { SetStatusBarText(panelName, text); };
                this.Invoke(del);
                return;
            }

            // Panel keys come from the designer (StatusText, InterfaceName, TrafficIn, TrafficOut,
            // TimeRemaining, StorageSpace); an unknown key is ignored.
            var index = StatusBar.Panels.IndexOf(panelName);
            if(index >= 0)
            {
                StatusBar.Panels[index].Text = text;
            } 
        }
        #endregion

        private void ViewTree_SelectedCategoryNodeChanged(object sender, SelectedCategoryNodeChanged e)
        {
            // Data is requeried first; titles, legend filter and context menu then follow the new
            // selection.
            RefreshViews();
            var chartTitle = GetChartTitle();
            SetChartTitles(chartTitle);
            ApplyLegendFilters();
            UpdateContextMenu();
        }

        private void UpdateContextMenu()
        {
            // Without a selection the tree has no context menu. Otherwise it gets
            // "ViewsContextMenu", whose items depend on the first selected node.
            if (_categoryViewTree.SelectedNodes.Count == 0)
            {
                ToolbarsManager.SetContextMenuUltra(_categoryViewTree, null);
                return;
            }
            else
            {
                ToolbarsManager.SetContextMenuUltra(_categoryViewTree, "ViewsContextMenu");
            }

            var node = _categoryViewTree.SelectedNodes[0];
            var catNode = node as ICategoryNode;
            var btn = GetTool<ButtonTool>("Open View");
            // "Open View" is enabled only for a root category node.
            btn.SharedProps.Enabled = catNode != null && catNode.IsRootNode;
            
            var mapPort = GetTool<ButtonTool>("Map port...");
            // "Map port..." is shown only for Applications nodes below level 1, the same nodes
            // MapPort accepts.
            if (catNode != null && catNode.Category == NetFlowDataCategory.Applications && node.Level > 1)
            {
                mapPort.SharedProps.Enabled = true;
                mapPort.SharedProps.Visible = true;
            }
            else
            {
                mapPort.SharedProps.Visible = false;
                mapPort.SharedProps.Enabled = true;
            }
        }
        
        private void ApplyLegendFilters()
        {
            ICategoryNode currentNode = _categoryViewTree.SelectedNode;
            // Reset on every call, so the protocol of an earlier Protocols selection does not
            // carry over to the ports filter.
            _portsFilter.Protocol = Protocol.None;
            if (currentNode == null)
            {
                return;
            }
            switch (currentNode.Category)
            {
                case NetFlowDataCategory.Applications:
                    // The ports filter labels the legend only at the Applications root. For an
                    // Applications child node no legend call is made here.
                    if (currentNode.IsRootNode)
                    {
                        SetLegendFilter(_portsFilter);
                    }
                    break;
                case NetFlowDataCategory.Protocols:
                    if (!currentNode.IsRootNode)
                    {
                        // A protocol child node's Value must be a boxed byte for this unboxing.
                        // For example, a Value of 17 sets Protocol to (Protocol)17, so port labels
                        // in the legend are looked up for that protocol.
                        _portsFilter.Protocol = (Protocol)((byte)currentNode.Value);
                    }
                    if (currentNode.IsRootNode)
                    {
                        SetLegendFilter(_protocolFilter);
                    }
                    else
                    {
                        SetLegendFilter(_portsFilter);
                    }
                    break;
                default:
                    ClearLegendFilter();
                    break;
            }
        }

        private string GetChartTitle()
        {
            ICategoryNode node = _categoryViewTree.SelectedNode;
            if (node == null)
            {
                return string.Empty;
            }
            var nodeName = string.Empty;
            // A child node's own text names the chart. A root node uses the localized category
            // name, and a category with no case leaves the name empty while still formatting
            // TrafficAnalysisFor.
            if (!node.IsRootNode)
            {
                nodeName = node.Text; 
            }
            else
            {
                
                switch (node.Category)
                {
                    case NetFlowDataCategory.Applications:
                        nodeName = Strings.Applications;
                        break;

                    case NetFlowDataCategory.Endpoints:
                        nodeName = Strings.Endpoints;
                        break;

                    case NetFlowDataCategory.Domains:
                        nodeName = Strings.Domains;
                        break;

                    case NetFlowDataCategory.Protocols:
                        nodeName = Strings.Protocols;
                        break;

                    case NetFlowDataCategory.Conversations:
                        nodeName = Strings.Conversations;
                        break;

                    default:
                        break;
                }
            }
            return string.Format(Strings.TrafficAnalysisFor, nodeName);
        }

        private void DateTime_ValueChanged(object sender, EventArgs e)
        {
            string toolName = null;
            // Maps each picker to the key of the container tool that hosts it; an unknown sender
            // raises nothing.
            if (sender.Equals(_endTimeEditor))
            {
                toolName = "EndTime";
            }
            else if (sender.Equals(_startTimeEditor))
            {
                toolName = "StartTime";
            }
            if (!string.IsNullOrEmpty(toolName))
            {
                RaiseToolValueChanged(toolName);
            }
        }

        /// <summary>
        /// Returns the earlier value, or the first argument when the two are equal.
        /// </summary>
        private static DateTime GetMinDate(DateTime dateTime, DateTime dateTime2)
        {
            if (dateTime.CompareTo(dateTime2) <= 0)
            {
                return dateTime;
            }
            return dateTime2;
        }
        /// <summary>
        /// Returns the later value, or the first argument when the two are equal.
        /// </summary>
        private static DateTime GetMaxDate(DateTime dateTime, DateTime dateTime2)
        {
            if (dateTime.CompareTo(dateTime2) >= 0)
            {
                return dateTime;
            }
            return dateTime2;
        }

        /// <summary>
        /// Each link handler opens its page with the shell's default handler.
        /// </summary>
        private void linkMonitorMoreNetFlow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.fabrikam.example/products/freetools/netflow_analyzer/monitor_v9_jflow_sflow.aspx?CMP=OTC-IP_NA_MV9JS_LP");
        }

        private void linkNetFlowReports_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.fabrikam.example/products/freetools/netflow_analyzer/analyze_historical_reports.aspx?CMP=OTC-IP_NA_AHR_LP");        
        }

        private void linkMoreFreeTools_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.fabrikam.example/products/freetools/more_free_tools.aspx?CMP=OTC-IP_NA_MFT_LP");            
        }

        private void linkThwack_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://community.fabrikam.example/forums");            
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification="suppresed by KL-Feb.07.2008")]
        protected override void Dispose(bool disposing)
        {
            // The store and strategy are set to null after disposal, so a second call skips them.
            // The controllers are disposed and the list cleared.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (mNetFlowStore != null)
                {
                    mNetFlowStore.Dispose();
                    mNetFlowStore = null;
                }
                if (_strategy != null)
                {
                    _strategy.Dispose();
                    _strategy = null;
                }
                foreach(DataController controller in mControllers)
                {
                    controller.Dispose();
                }
              mControllers.Clear();  
            }
            base.Dispose(disposing);
        }
    }
}
