using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using ControlTraffic;
using CredentialSetManager;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ValteMex.Common;
using ValteMex.Common.ApplicationServices;
using ValteMex.Common.IO;
using ValteMex.Common.Utility;
using ValteMex.Logging;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlow.Processing;
using ValteMex.NetFlowRealtime.UI.Properties;
using ValteMex.NetFlowRealtime.UI.Resources;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;
using DiscoveryDB = ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.VendorIcons.DiscoveryDB;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    public class ConfigurationForm : Form
    {
        /// <summary>
        /// Set by Init when runtime data is present. GetCredentialHint then answers the runtime
        /// device's first credential request with the runtime credentials and clears the flag, so
        /// it applies only once.
        /// </summary>
        private bool _overrideGetCredentialHint;
        /// <summary>
        /// Loop flag for WaitingNetFlowDataAsync. The splash dialog clears it when it closes. While
        /// it is true, Application_RuntimeDataChange cancels any runtime data change.
        /// </summary>
        private bool _waitingForNetFlowData;
        /// <summary>
        /// True while an analysis starts from EndWaitingNetFlowData, and while
        /// Application_RuntimeDataChange closes the traffic window. Runtime data changes that
        /// arrive in that time are cancelled.
        /// </summary>
        private bool _waitingForUserInput;
        /// <summary>
        /// Known devices keyed by IP address; every read and write locks the dictionary itself.
        /// </summary>
        private Dictionary<string, NetworkDevice> _devices;
        /// <summary>
        /// Only GetCredentialHint locks this, around its reads and writes of
        /// _overrideGetCredentialHint.
        /// </summary>
        private readonly object _lockObject = new object();
        private readonly Log _log = new Log();

        #region Class Constants

        /// <summary>
        /// Keys of the grid columns built from the bound NetworkInterfaceInfo properties, plus
        /// their captions; SnmpIndexColumn and DeviceIPColumn are column keys as well, used by
        /// MonitorUltraGrid_InitializeLayout.
        /// </summary>
        private class Constants
        {
            #region Column names

            public const string InterfaceColumn = "InterfaceName";
            public const string SendingNetFlowBooleanColumn = "SendingNetFlow";
            public const string DeviceColumn = "DeviceName";
            public const string TrafficOutColumn = "OutTraffic";
            public const string SendingNetFlowImageColumn = "SendingNetFlowImage";
            public const string TrafficInColumn = "InTraffic";

            #endregion

            #region Column caption

            public const string InterfaceColumnCaption = "Interface";
            public const string TrafficInColumnCaption = "Traffic In";
            public const string TrafficOutColumnCaption = "Traffic Out";
            public const string SendingNetFlowColumnCaption = "Sending NetFlow";
            public const string SnmpIndexColumn = "SnmpIndex";
            public const string DeviceIPColumn = "DeviceIPAddress";

            #endregion
        }

        #endregion

        #region Singleton

        /// <summary>
        /// Static fields initialize in textual order, so this dialog and __settings already exist
        /// when __instance's constructor runs and subscribes to FormClosed. The dialog is shown
        /// modally while waiting for NetFlow; its DialogResult decides whether an analysis starts.
        /// </summary>
        private static ConfigurationEvalDialog __slashDialog = new ConfigurationEvalDialog();
        private static readonly ConfigurationFormSettings __settings = new ConfigurationFormSettings();
        /// <summary>
        /// Null until GetDiscoveryDb finds the discovery file; GetUnknownVendor reads this cache
        /// directly.
        /// </summary>
        private static DiscoveryDB __discoveryDB;
        /// <summary>
        /// The one instance, built during static initialization by the private constructor.
        /// </summary>
        private static readonly ConfigurationForm __instance = new ConfigurationForm();

        public static ConfigurationForm Instance { get { return __instance; } }

        #endregion

        #region Class members

        /// <summary>
        /// Interface of the running capture: set by CaptureStarted and cleared by CaptureStopped
        /// only for the same interface. A non-null value blocks a second capture in ValidateData.
        /// </summary>
        private NetworkInterface _currentCapture;

        private TrafficMonitor _monitor;
        private DeviceStorage _storage;
        private DeviceLookupQueue _deviceLookup;
        private ReceiverService _receiverService;
        private RecentFilesMenuHelper _menuHelper;
        /// <summary>
        /// Most recent traffic window from CreateNewAnalysis; Application_RuntimeDataChange closes
        /// it before runtime data may change.
        /// </summary>
        private static TrafficForm _trafficForm;
        /// <summary>
        /// Grid data source with one entry per listed interface. Changes are made on the UI thread
        /// through InvokeMethod and under a lock on the list.
        /// </summary>
        private BindingList<NetworkInterfaceInfo> _items;
        /// <summary>
        /// Collectors keyed by the collector address string, which is the same key as the device IP
        /// in _devices.
        /// </summary>
        private Dictionary<string, NetFlowCollector> _collectors;

        /// <summary>
        /// Image shown in the Sending NetFlow column for interfaces with recent flow data; Dispose
        /// releases it.
        /// </summary>
        private static Image CheckmarkImage = Properties.Resources.Checkmark;

        private System.ComponentModel.IContainer components;
        private UltraToolbarsManager ToolbarsManager;
        private Panel MainFillPanel;
        private UltraToolbarsDockArea _Configuration_window_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _Configuration_window_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _Configuration_window_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _Configuration_window_Toolbars_Dock_Area_Bottom;
        private Label ListenOnPortLabel;
        private Button ApplyButton;
        private Label DefaultPortLabel;
        private ImageList MainImageList;
        private System.Windows.Forms.Timer MainTimer;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar StatusBar;
        private UltraNumericEditor PortNumericUpDown;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ToolTipManager;
        private UltraGroupBox MainPanel;
        private TextBox fileInput;
        private UltraButton OpenButton;
        private Label CaptureFileLabel;
        private LinkLabel linkLabel1;
        private Button StartAnalysisButton;
        private Label label1;
        private UltraButton AddButton;
        private UltraButton RemoveButton;
        private UltraButton ChangeCredentialsButton;
        private UltraGroupBox ultraGroupBox1;
        private UltraGrid MonitorUltraGrid;
        private PictureBox pictureBox1;

        #endregion

        #region Public members

        public bool CaptureInProgress
        {
            get
            {
                // A capture counts as running from CaptureStarted until CaptureStopped reports the
                // same interface.
                return _currentCapture != null;
            }
        }

        public string SelectedDeviceName
        {
            get
            {
                // No active row gives an empty name rather than null.
                if (MonitorUltraGrid.ActiveRow == null)
                    return string.Empty;

                // Group-by rows carry the device name in Description, set by
                // MonitorUltraGrid_InitializeGroupByRow; interface rows fall back to their
                // DeviceName cell.
                return MonitorUltraGrid.ActiveRow.Description != null ? MonitorUltraGrid.ActiveRow.Description : MonitorUltraGrid.ActiveRow.Cells["DeviceName"].Value.ToString();
            }
        }

        public ushort SelectedPort
        {
            // The constructor caps the editor at ushort.MaxValue and the designer sets MinValue to
            // 0, so this conversion stays in range.
            get { return Convert.ToUInt16(PortNumericUpDown.Value); }
            set { PortNumericUpDown.Value = value; }
        }

        public string FileInput
        {
            get { return fileInput.Text; }
            set { fileInput.Text = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Private constructor, reached only through Instance. Controls must exist before the grid
        /// is bound and handlers attached, and the lookup queue takes the discovery database, which
        /// may be null when its file is missing.
        /// </summary>
        private ConfigurationForm()
        {
            InitializeComponent();

            PortNumericUpDown.MaxValue = ushort.MaxValue;

            _collectors = new Dictionary<string, NetFlowCollector>();
            _devices = new Dictionary<string, NetworkDevice>();
            _storage = new DeviceStorage();

            _items = new BindingList<NetworkInterfaceInfo>();

            _monitor = new TrafficMonitor();

            MonitorUltraGrid.InitializeGroupByRow += MonitorUltraGrid_InitializeGroupByRow;
            // Binding the list makes each _items Add or Remove appear as a grid row.
            MonitorUltraGrid.DataSource = _items;
            MonitorUltraGrid.DataBind();

            // Completed lookups come back through DeviceLookupComplete, credential requests
            // through GetCredentialHint, and newly found credentials through CredentialsFound.
            _deviceLookup = new DeviceLookupQueue(GetDiscoveryDb());
            _deviceLookup.LookupComplete += DeviceLookupComplete;
            _deviceLookup.CredentialHint += GetCredentialHint;
            _deviceLookup.NewCredentialsFound += CredentialsFound;

            // The Recent popup tool is created in InitializeComponent under the key "Recent";
            // opening a file from it hides this form.
            _menuHelper = new RecentFilesMenuHelper(ToolbarsManager.Tools["Recent"] as PopupMenuTool);
            _menuHelper.FileOpened += RecentFileOpened;
            __slashDialog.FormClosed += SlashDialog_FormClosed;

            // RuntimeDataChange lets this form veto new command data; RuntimeDataChanged re-runs
            // Init with it.
            NetFlowApplication.Instance.RuntimeDataChange += Application_RuntimeDataChange;
            NetFlowApplication.Instance.RuntimeDataChanged += Application_RuntimeDataChanged;
        }

        /// <summary>
        /// Requests one lookup per known device. OnLoad calls this last, after devices are restored
        /// and stored credentials are loaded, so credential hints can be answered.
        /// </summary>
        private void DoLookupForDevices()
        {
            lock (_devices)
            {
                foreach (NetworkDevice device in _devices.Values)
                    _deviceLookup.LookupDeviceInfo(device.IPAddress);
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Loads the discovery database once and caches it. A missing file is logged and null is
        /// returned without caching, so a later call tries again.
        /// </summary>
        private DiscoveryDB GetDiscoveryDb()
        {
            if (__discoveryDB == null)
            {
                var dbPath = DiscoveryDB.DefaultLocation;

                if (!File.Exists(dbPath))
                {
                    _log.Error("Discovery.cfg file not found at " + dbPath);
                    return null;
                }

                __discoveryDB = new DiscoveryDB(dbPath);
            }
            return __discoveryDB;
        }

        /// <summary>
        /// Template database copied to create every new analysis file.
        /// </summary>
        private static string GetTemplateDB()
        {
            return Path.Combine(DirectoryHelper.ExeLocation, "netflow.mdb");
        }

        /// <summary>
        /// Runs from OnShown and again after each runtime data change. The runtime device is added
        /// before the receiver starts, and waiting for its flow data begins only once the receiver
        /// is listening.
        /// </summary>
        private void Init()
        {
            // Check the command line parameters
            bool overrideRuntimeData = NetFlowApplication.RuntimeData != null;
            if (overrideRuntimeData)
            {
                _overrideGetCredentialHint = true;

                InitByRuntimeData();
            }

            InitNTA();

            if (overrideRuntimeData)
            {
                InitCapture();
            }
        }

        /// <summary>
        /// Initializing by data from Shell Command
        /// </summary>
        private void InitByRuntimeData()
        {
            // With no runtime data, this only updates the button state.
            if (NetFlowApplication.RuntimeData != null)
            {
                // The port is optional; without it the editor keeps its bound default.
                if (NetFlowApplication.RuntimeData.Port != null)
                {
                    // Set port value
                    PortNumericUpDown.Value = NetFlowApplication.RuntimeData.Port.Value;
                }

                // Add device
                AddDevice(NetFlowApplication.RuntimeData.Device, true);
                // The device is stored first with update set, replacing name, vendor, credentials
                // and interfaces of any same-IP entry; the lookup that follows then merges into
                // it.
                _deviceLookup.LookupDeviceInfo(NetFlowApplication.RuntimeData.Device.IPAddress);
            }

            // Enables or disables the remove and credentials buttons for the current grid
            // selection.
            CredentialsButtonsVisibility();
        }

        /// <summary>
        /// The first call creates the receiver and attaches its events. Later calls stop it only
        /// when it runs on a different port; then the port is set and it is started. For example,
        /// running on 2055 with 9996 selected stops it, sets 9996 and starts it again. A start
        /// failure is reported in a message box and logged.
        /// </summary>
        private void InitNTA()
        {
            try
            {
                if (_receiverService == null)
                {
                    _log.Debug("NTA Core: Initializing");
                    _receiverService = new ReceiverService();
                    _receiverService.CriticalError += ReceiverService_CriticalError;
                    _receiverService.CollectorDetected += CollectorDetected;
                }
                else if (_receiverService.Port != SelectedPort && _receiverService.Running)
                {
                    _log.Debug("NTA Core: Stop listening on port " + _receiverService.Port);
                    _receiverService.Stop();
                }

                _log.Debug("NTA Core: Start listening on port " + SelectedPort);
                _receiverService.Port = SelectedPort;
                _receiverService.Start();
            }
            catch (Exception ex)
            {
                string message = string.Format(Messages.ErrorStartingNetFlowReceiver, SelectedPort);
                MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK);
                _log.ErrorFormat("NTA Core: Error starting NetFlow receiver service {0}", ex.Message);
            }
            _log.Debug("NTA Core: Initializing complete successfully.");
        }

        private void InitCapture()
        {
            // Only acts when the runtime device lists at least one interface.
            if (NetFlowApplication.RuntimeData != null && NetFlowApplication.RuntimeData.Device.Interfaces.Count > 0)
            {
                // Select device in grid
                foreach (UltraGridRow row in MonitorUltraGrid.Rows.GetAllNonGroupByRows())
                {
                    var item = row.ListObject as NetworkInterfaceInfo;
                    // Matches grid rows to the runtime device by IP address.
                    if (item != null && item.DeviceIPAddress == NetFlowApplication.RuntimeData.Device.IPAddress)
                    {
                        // Rows whose SNMP index gives null from the runtime device's interfaces
                        // are skipped, so only an interface named on the command line is selected.
                        if (NetFlowApplication.RuntimeData.Device.Interfaces[item.SnmpIndex] == null)
                            continue;

                        row.Selected = true;
                        row.ExpandAncestors();

                        // Only the first matching row is selected before waiting;
                        // BeginWaitingNetFlowData blocks here in a modal dialog.
                        BeginWaitingNetFlowData();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The receiver can raise this off the UI thread; the handler re-posts itself with
        /// BeginInvoke so the message box is shown on the UI thread.
        /// </summary>
        private void ReceiverService_CriticalError(object sender, ReceiverExceptionEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => ReceiverService_CriticalError(sender, e)));
            }
            else
            {
                MessageBox.Show(this, e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A detected collector becomes a placeholder device named by its IP; the lookup that
        /// follows can replace the name, vendor and interfaces.
        /// </summary>
        private void CollectorDetected(object sender, NetFlowCollectorEventArgs e)
        {
            _log.InfoFormat("Collector {0} detected.", e.Collector.Address);
            AddCollector(e.Collector);

            _deviceLookup.LookupDeviceInfo(e.Collector.Address.ToString());
        }

        /// <summary>
        /// Registers a collector and builds a device for it. Capture handlers are attached before
        /// the duplicate check, while only the first collector per address is stored and turned
        /// into a device.
        /// </summary>
        private void AddCollector(NetFlowCollector netFlowCollector)
        {
            string deviceIP = netFlowCollector.Address.ToString();
            string deviceSystemName = deviceIP;

            lock (_collectors)
            {
                netFlowCollector.CaptureStarted += CaptureStarted;
                netFlowCollector.CaptureStopped += CaptureStopped;

                if (_collectors.ContainsKey(deviceIP))
                    return;
                _collectors.Add(deviceIP, netFlowCollector);
            }

            // Null when the discovery database was not loaded.
            var vendorData = GetUnknownVendor();

            var device = CreateDevice(deviceSystemName, deviceIP, vendorData, null);
            var interfaces = netFlowCollector.GetInterfaces();

            // Each interface the collector reports becomes a grid entry keyed by its SNMP index.
            foreach (NetworkInterface data in interfaces)
            {
                var intf = new NetworkInterfaceInfo(device, data.SNMPIndex, data.Name);
                device.Interfaces.Add(intf);
            }

            // With update false, a device already known at this IP, for example one restored from
            // settings, is left as it is.
            AddDevice(device, false);
        }

        private static NetworkDevice CreateDevice(string deviceName, string deviceIPAddress, VendorInfo vendor, ISNMPCredentials credentials)
        {
            return new NetworkDevice(deviceName, deviceIPAddress, vendor)
                       {
                           Credentials = credentials
                       };
        }

        /// <summary>
        /// True only when a collector exists for the device IP, knows this SNMP index, and last saw
        /// it within Settings.Default.NetFlowTimeout seconds. With a timeout of 10, a LastSeen 4 s
        /// ago gives true and 12 s ago gives false. DateTime.Now is used, so LastSeen is compared
        /// as local time.
        /// </summary>
        private bool InterfaceInNetFlowStream(NetworkInterfaceInfo interfaceItem)
        {
            lock (_collectors)
            {
                NetFlowCollector collector;
                if (_collectors.TryGetValue(interfaceItem.DeviceIPAddress, out collector) && collector.HasInterface(interfaceItem.SnmpIndex))
                {
                    var nic = collector.GetInterface(interfaceItem.SnmpIndex);
                    double timediff = (DateTime.Now - nic.LastSeen).TotalSeconds;
                    return timediff <= Settings.Default.NetFlowTimeout;
                }
            }
            return false;
        }

        /// <summary>
        /// A new IP is stored, registered with the monitor, and its interfaces pushed to the grid
        /// after the lock is released. A known IP with update merges into the existing object and
        /// refreshes its group row. A known IP without update changes nothing.
        /// </summary>
        private void AddDevice(NetworkDevice device, bool update)
        {
            bool addInterfaces = false;
            NetworkDevice existingDevice;
            lock (_devices)
            {
                if (_devices.ContainsKey(device.IPAddress))
                {
                    existingDevice = _devices[device.IPAddress];
                    if (!update)
                        return;
                    UpdateDevice(device, existingDevice);

                    RefreshRow(device.IPAddress);
                }
                else
                {
                    _log.DebugFormat("Adding device {0}", device.IPAddress);
                    _devices[device.IPAddress] = device;
                    _monitor.AddDevice(device);
                    addInterfaces = true;
                }
            }

            if (addInterfaces)
                AddInterfaces(device.Interfaces);
        }

        /// <summary>
        /// Copies name, vendor icon, device type and credentials into the existing object, so grid
        /// rows and the monitor that hold it see the change. Interfaces are then reconciled by SNMP
        /// index: existing {1,2,3} against new {2,4} removes 1 and 3, renames 2 in place, and adds
        /// 4.
        /// </summary>
        private void UpdateDevice(NetworkDevice newDevice, NetworkDevice existingDevice)
        {
            _log.InfoFormat("Updating device from {0} to {1}", existingDevice.Name, newDevice.Name);
            existingDevice.Name = newDevice.Name;
            existingDevice.VendorInfo.VendorIcon = newDevice.VendorInfo.VendorIcon;
            existingDevice.VendorInfo.DeviceType = newDevice.VendorInfo.DeviceType;
            existingDevice.Credentials = newDevice.Credentials;
            // Iterates a copy because the loop removes entries from existingDevice.Interfaces.
            var interfaces = new NetworkInterfaceInfoCollection(existingDevice.Interfaces);
            foreach (NetworkInterfaceInfo nic in interfaces)
            {
                if (!newDevice.Interfaces.Contains(nic.SnmpIndex))
                {
                    existingDevice.Interfaces.Remove(nic.SnmpIndex);
                    RemoveInterface(nic);
                }
            }
            foreach (NetworkInterfaceInfo nic in newDevice.Interfaces)
            {
                if (existingDevice.Interfaces.Contains(nic.SnmpIndex))
                {
                    var source = existingDevice.Interfaces[nic.SnmpIndex];
                    if (_log.IsDebugEnabled)
                        _log.DebugFormat("Updating interface name: {0} to {1}", source.InterfaceName, nic.InterfaceName);
                    source.InterfaceName = nic.InterfaceName;
                }
                else
                {
                    existingDevice.Interfaces.Add(nic);
                    AddInterface(nic);
                }

            }
        }

        /// <summary>
        /// Runs the delegate on the UI thread and blocks until it finishes, so values it assigns,
        /// such as selectedInterfaces in WaitingNetFlowDataAsync, are set when this returns.
        /// </summary>
        private void InvokeMethod(ThreadStart func)
        {
            if (InvokeRequired)
            {
                Invoke(func);
            }
            else
            {
                func();
            }
        }

        /// <summary>
        /// Removal from the bound list happens on the UI thread, so the grid drops the row there.
        /// </summary>
        private void RemoveInterface(NetworkInterfaceInfo nic)
        {
            InvokeMethod(delegate
                        {
                            lock (_items)
                            {
                                _items.Remove(nic);
                            }
                        });
        }

        private void AddInterface(NetworkInterfaceInfo nic)
        {
            InvokeMethod(delegate
                             {
                                 lock (_items)
                                 {
                                     if (_log.IsDebugEnabled)
                                         _log.DebugFormat("Adding new interface {0} for device {1}", nic.InterfaceName, nic.DeviceName);
                                     _items.Add(nic);
                                 }
                             });
        }

        /// <summary>
        /// Adds a whole device's interfaces in one UI-thread call under one lock.
        /// </summary>
        private void AddInterfaces(NetworkInterfaceInfoCollection interfaces)
        {
            InvokeMethod(delegate
                             {
                                 lock (_items)
                                 {
                                     foreach (var info in interfaces)
                                     {
                                         // Entries with SNMP index 0 are not listed in the grid.
                                         if (info.SnmpIndex != 0)
                                             _items.Add(info);
                                     }
                                 }
                             });
        }

        #endregion
        #region Event handlers

        /// <summary>
        /// Dispatches menu, toolbar and context-menu clicks by the tool keys set in
        /// InitializeComponent; unknown keys do nothing.
        /// </summary>
        private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Open Analysis File":
                    OpenExistingFile();
                    break;
                case "Close":
                    DoClose();
                    break;
                case "Exit":
                    Exit();
                    break;
                //Edit Menu
                case "Copy":
                    DoCopy();
                    break;
                case "Cut":
                    DoCut();
                    break;
                case "Paste":
                    DoPaste();
                    break;
                //Tools Menu
                case "Application Mappings":
                    DisplayApplicationMappings();
                    break;
                case "SNMP Credentials":
                    ShowSNMPCredentials();
                    break;
                //Help Menu
                case "Content":
                    FileHelper.OpenHelp();
                    break;
                case "About":
                    var frm = new AboutSWLauncher();
                    frm.ShowDialog();
                    break;
                //Toolbar
                case "Add NetFlow Device":
                    ShowAddDeviceCredentials();
                    break;
                case "Remove NetFlow Device":
                    RemoveSelectedDevice();
                    break;
                //Other tools
                case "Ping":
                case "Telnet":
                case "Traceroute":
                    // Each device tool checks for a selected device first, so GetSelectedDevice is
                    // non-null by the time the tool is launched.
                    if (ValidateToolData())
                    {
                        // These tools receive only the IP address; the cases below pass the tool
                        // type and the whole device.
                        ToolLauncher.Execute(e.Tool.Key, GetSelectedDevice().IPAddress);
                    }
                    break;
                case "Port Scanner":
                    if (ValidateToolData())
                    {
                        ToolLauncher.Execute(typeof(ToolLauncher.PortScanner), e.Tool.Key, GetSelectedDevice());
                    }
                    break;
                case "Cisco Config Viewer":
                    if (ValidateToolData())
                    {
                        ToolLauncher.Execute(typeof(ToolLauncher.ConfigViewer), e.Tool.Key, GetSelectedDevice());
                    }
                    break;
                case "NetFlow Configurator":
                    if (ValidateToolData())
                    {
                        ToolLauncher.Execute(typeof(ToolLauncher.NetflowConfigurator), e.Tool.Key, GetSelectedDevice());
                    }
                    break;
            }
        }

        /// <summary>
        /// Closes only when this is the last open form, which runs OnClosing and cleanup. Otherwise
        /// the form just hides, and TrafficWindowClosed can show it again.
        /// </summary>
        private void DoClose()
        {
            if (Application.OpenForms.Count == 1)
                Close();
            else Hide();
        }

        private void Exit()
        {
            Close();
        }

        /// <summary>
        /// Copy, Cut and Paste each act on whichever of the two editors has focus, and do nothing
        /// otherwise.
        /// </summary>
        private void DoCopy()
        {
            if (fileInput.Focused)
            {
                fileInput.Copy();
                return;
            }
            // The numeric editor's clipboard methods are reached through its
            // UltraWinEditorMaskedControlBase base type.
            if (PortNumericUpDown.Focused)
            {
                ((UltraWinEditorMaskedControlBase)PortNumericUpDown).Copy();
            }
        }

        private void DoCut()
        {
            if (fileInput.Focused)
            {
                fileInput.Cut();
                return;
            }
            if (PortNumericUpDown.Focused)
            {
                ((UltraWinEditorMaskedControlBase)PortNumericUpDown).Cut();
            }
        }

        private void DoPaste()
        {
            if (fileInput.Focused)
            {
                fileInput.Paste();
                return;
            }
            if (PortNumericUpDown.Focused)
            {
                ((UltraWinEditorMaskedControlBase)PortNumericUpDown).Paste();
            }
        }

        /// <summary>
        /// The port registry is saved only when the mapping dialog returns OK; a save failure is
        /// reported and the edits stay in memory.
        /// </summary>
        private void DisplayApplicationMappings()
        {
            var registry = NetFlowApplication.PortRegistry;
            using (ApplicationMappingForm form = new ApplicationMappingForm(registry))
            {
                if (form.ShowDialog(this) != DialogResult.OK) return;
                try
                {
                    registry.Save();
                }
                catch (Exception ex)
                {
                    string message = string.Format(Messages.ErrorSavingServiceInfo, ex.Message);
                    MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private static void ShowSNMPCredentials()
        {
            var mgr = new CredentialManager();
            mgr.ShowCredentialsManager();
        }

        /// <summary>
        /// Order matters: form settings first, then the saved devices, then the capture path, then
        /// stored credentials. Lookups start only after that, so GetCredentialHint can find stored
        /// data.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            __settings.LoadFormSettings(this);

            DeserializeDevices();

            // An empty saved path falls back to the default capture file location.
            if (string.IsNullOrEmpty(__settings.LastCaptureFile))
                fileInput.Text = FileHelper.DefaultCaptureFilePath;
            else
                fileInput.Text = __settings.LastCaptureFile;

            _storage.Load();

            DoLookupForDevices();
        }

        /// <summary>
        /// base.OnShown raises Shown, so the modal getting-started dialog in
        /// ConfigurationForm_Shown finishes before Init starts the receiver.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            Init();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Any show re-enables the form, whatever disabled it before.
            if (Visible)
            {
                Enabled = true;
            }
        }

        /// <summary>
        /// Closes all traffic windows first, using a copy of the list so enumeration does not rely
        /// on TrafficForms staying unchanged. The close is cancelled while any of them is still
        /// open, and cleanup runs only for a close that goes ahead.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (TrafficForm.TrafficForms.Count > 0)
            {
                foreach (var form in new List<TrafficForm>(TrafficForm.TrafficForms))
                {
                    form.Close();
                }
            }

            base.OnClosing(e);
            e.Cancel = e.Cancel || TrafficForm.TrafficForms.Count > 0;
            if (!e.Cancel)
                Cleanup();
        }

        /// <summary>
        /// Every restored device gets its own clone of the unknown-vendor icon, so it shows that
        /// icon until a lookup supplies one. The shared unknown vendor is disposed after the loop;
        /// using with a null value is allowed.
        /// </summary>
        private void DeserializeDevices()
        {
            var devices = __settings.DeviceList;

            using (var unknownVendor = GetUnknownVendor())
                foreach (NetworkDevice device in devices)
                {
                    if (unknownVendor != null)
                        device.VendorInfo.VendorIcon = (Image)unknownVendor.VendorIcon.Clone();
                    AddDevice(device, false);
                }
        }

        /// <summary>
        /// Stops the receiver, detaches the detection and lookup-complete handlers, ends the lookup
        /// queue, and terminates the monitor.
        /// </summary>
        private void Cleanup()
        {
            //cleanup NTA
            _receiverService.Stop();
            _receiverService.CollectorDetected -= CollectorDetected;

            //clean up device lookup queue
            _deviceLookup.LookupComplete -= DeviceLookupComplete;
            _deviceLookup.Exit();

            //clean up monitor
            _monitor.Terminate();
        }

        #endregion


        #region Open, Save, start analysis

        /// <summary>
        /// Needs a collector for the interface's device IP and returns false without one. Otherwise
        /// it opens the data store on the new file, seeds it with service ports, names the
        /// collector after the device, and shows a traffic window whose closing brings this form
        /// back.
        /// </summary>
        private bool CreateNewAnalysis(string outputFile, NetworkInterfaceInfo nic)
        {
            using (_log.Block())
            {
                string deviceAddress = nic.DeviceIPAddress;
                var collector = GetCollector(deviceAddress);

                if (collector == null)
                    return false;

                INetFlowDataStore dataStore = new AccessNetFlowDataStore(outputFile);
                SetupDataStore(dataStore);
                collector.Name = nic.DeviceName;

                CaptureNetFlowView view = new CaptureNetFlowView(dataStore, nic, collector);
                _trafficForm = new TrafficForm(view);
                _trafficForm.Closed += TrafficWindowClosed;
                _trafficForm.Show();
                return true;
            }
        }

        /// <summary>
        /// Copies the application port registry into a service-ports table with loading suspended,
        /// then stores it through the data store.
        /// </summary>
        private static void SetupDataStore(INetFlowDataStore dataStore)
        {
            using (ServicePortsTable dt = new ServicePortsTable())
            {
                dt.BeginLoadData();
                foreach (var item in NetFlowApplication.PortRegistry.Data)
                    dt.AddServicePortsInfo(item.Port, item.Protocol, item.ServiceName);
                dt.EndLoadData();
                dataStore.ServicePortsDAL.AddServices(dt);
            }
        }

        /// <summary>
        /// Validates the data for analysis
        /// </summary>
        public bool ValidateData()
        {
            // Checks run in this order: no capture already running, valid path, a selected
            // interface, and recent flow data for it. Each failure shows its own message. The grid
            // allows single row selection, so only the first selected interface is checked.
            if (CaptureInProgress)
            {
                string message = string.Format(Messages.TooManyCaptures, _currentCapture.Collector.Name);
                MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            var path = fileInput.Text;
            if (!PathHelper.IsValidPath(path))
            {
                MessageBox.Show(this, Messages.InvalidPath, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            var nics = GetSelectedInterfaces();
            if (nics.Count == 0)
            {
                MessageBox.Show(this, Messages.InterfaceIsNotSelected, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (!InterfaceInNetFlowStream(nics[0]))
            {
                MessageBox.Show(this, Messages.NetflowNotDetected, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        public bool ValidateToolData()
        {
            // The static object.Equals treats a null device as unselected.
            if (Equals(GetSelectedDevice(), null))
            {
                MessageBox.Show(this, Messages.DeviceNotSelected, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Adds the analysis extension when the path has none and appends it when a different one
        /// is present; the comparison ignores case. With an extension of .nfa, "cap" becomes
        /// "cap.nfa", "cap.txt" becomes "cap.txt.nfa", and "cap.NFA" stays as it is.
        /// </summary>
        public string FixExtension(string path)
        {
            string result;
            string currExtension = System.IO.Path.GetExtension(path);

            if (string.IsNullOrEmpty(currExtension))
            {
                result = System.IO.Path.ChangeExtension(path, Strings.AnalysisFileExtension);
            }
            else if (string.Compare(currExtension, Strings.AnalysisFileExtension, StringComparison.OrdinalIgnoreCase) != 0)
                result = path + Strings.AnalysisFileExtension;
            else
                result = path;

            return result;
        }

        /// <summary>
        /// Creates the target folder, copies the template over any existing file, and clears a
        /// read-only flag carried over from the template. It returns true whenever it finishes;
        /// failures surface as exceptions that StartAnalysis(nicInfo, path) catches.
        /// </summary>
        private static bool CreateNewAnalysisFile(string path)
        {
            var templatePath = GetTemplateDB();
            var directory = Path.GetDirectoryName(path);
            DirectoryHelper.EnsureDirectoryExists(directory);

            File.Copy(templatePath, path, true);
            FileInfo info = new FileInfo(path);
            if (info.IsReadOnly)
                info.IsReadOnly = false;

            return true;
        }

        #endregion

        #region Start analysis

        private void StartAnalysisButton_Click(object sender, EventArgs e)
        {
            StartAnalysis();
        }


        /// <summary>
        /// The polling thread starts before ShowDialog, because ShowDialog blocks this thread until
        /// the dialog closes. The first status uses the runtime device's name, so callers need
        /// RuntimeData set, as InitCapture ensures.
        /// </summary>
        private void BeginWaitingNetFlowData()
        {
            _waitingForNetFlowData = true;

            UseWaitCursor = true;

            new Thread(WaitingNetFlowDataAsync)
            {
                Name = "Prepare Analysis",
                IsBackground = true,
            }.Start();

            __slashDialog.Status = string.Format(Messages.WaitingForNetFlow,
                                                 string.Format(Messages.Device,
                                                               NetFlowApplication.RuntimeData.Device.Name));

            __slashDialog.ShowDialog(this);
        }

        /// <summary>
        /// Polls once a second on a background thread, reading the grid selection and updating the
        /// dialog through the UI thread. It calls Complete on the dialog as soon as the selected
        /// interface has recent flow data. The finally block runs EndWaitingNetFlowData on the UI
        /// thread whether it succeeded, the dialog was closed, or an exception occurred.
        /// </summary>
        private void WaitingNetFlowDataAsync()
        {
            try
            {
                while (_waitingForNetFlowData)
                {
                    List<NetworkInterfaceInfo> selectedInterfaces = null;
                    InvokeMethod(delegate { selectedInterfaces = GetSelectedInterfaces(); });

                    if (selectedInterfaces.Count > 0)
                    {
                        var inf = selectedInterfaces[0];
                        // An interface whose name is "..." is skipped until a real name arrives.
                        if (inf.InterfaceName != "...")
                        {
                            InvokeMethod(delegate
                            {
                                __slashDialog.Status =
                                    string.Format(Messages.WaitingForNetFlow,
                                                  string.Format(Messages.Device, inf.DeviceName) + ", " +
                                                  string.Format(Messages.Interface,
                                                                inf.InterfaceName));
                            });

                            if (InterfaceInNetFlowStream(inf))
                            {
                                InvokeMethod(__slashDialog.Complete);
                                return;
                            }
                        }
                    }

                    Thread.Sleep(1000);
                }
            }
            finally
            {
                InvokeMethod(EndWaitingNetFlowData);
            }
        }

        /// <summary>
        /// Starts the analysis only when the dialog ended with OK. The flag set around
        /// StartAnalysis makes runtime data changes during the start get cancelled.
        /// </summary>
        private void EndWaitingNetFlowData()
        {
            UseWaitCursor = false;
            if (__slashDialog.DialogResult == DialogResult.OK)
            {
                _waitingForUserInput = true;
                StartAnalysis();
                _waitingForUserInput = false;
            }
        }

        private void SlashDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the dialog in any way ends the polling loop at its next check.
            _waitingForNetFlowData = false;
        }

        /// <summary>
        /// The form is disabled during the start and enabled again after it. On success it is hidden
        /// and the path is added to the recent list.
        /// </summary>
        private void StartAnalysis()
        {
            // Declining the overwrite prompt returns early, but the finally block still runs with
            // result false, so the form is re-enabled and stays visible.
            if (!ValidateData())
                return;

            string newAnalysisPath = string.Empty;
            bool result = false;
            try
            {
                Enabled = false;
                newAnalysisPath = FixExtension(fileInput.Text);

                if (File.Exists(newAnalysisPath))
                {
                    if (MessageBox.Show(this, Messages.OverwriteCapture, Application.ProductName,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;
                }


                // The field shows the corrected path that the capture will use.
                fileInput.Text = newAnalysisPath;
                var nicInfos = GetSelectedInterfaces();
                var nicInfo = nicInfos[0];
                result = StartAnalysis(nicInfo, newAnalysisPath);
            }
            finally
            {
                Enabled = true;
                if (result)
                {
                    NetFlowApplication.RecentFileList.Add(newAnalysisPath);
                    Hide();
                }
            }
        }

        /// <summary>
        /// Unauthorized access, application and IO errors are reported in a message box and give
        /// false; other exceptions propagate to the caller.
        /// </summary>
        private bool StartAnalysis(NetworkInterfaceInfo nicInfo, string newAnalysisPath)
        {
            bool result = false;
            try
            {
                if (CreateNewAnalysisFile(newAnalysisPath))
                {
                    result = CreateNewAnalysis(newAnalysisPath, nicInfo);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                var message = string.Format(Messages.ErrorStartingAnalysis, ex.Message);
                MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (ApplicationException ex)
            {
                _log.Error("Error starting capture", ex);
                var message = string.Format(Messages.ErrorStartingAnalysis, ex.Message);
                MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (IOException ex)
            {
                var message = string.Format(Messages.ErrorStartingAnalysis, ex.Message);
                MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
        }
        #endregion

        #region Helper methods

        private NetFlowCollector GetCollector(string ipAddress)
        {
            NetFlowCollector result = null;
            lock (_collectors)
            {
                if (_collectors.ContainsKey(ipAddress))
                    result = _collectors[ipAddress];
            }
            return result;
        }

        #endregion

        #region Subordinated windows closed

        /// <summary>
        /// Shows this form again once a traffic window closes.
        /// </summary>
        private void TrafficWindowClosed(object sender, EventArgs e)
        {
            Enabled = true;
            base.Show();
        }

        #endregion

        #region Capture started/stopped

        private void CaptureStarted(object sender, CollectorCaptureEventArgs e)
        {
            _currentCapture = e.Nic;
        }

        private void CaptureStopped(object sender, CollectorCaptureEventArgs e)
        {
            // A stop from a different interface leaves the current capture in place.
            if (e.Nic.Equals(_currentCapture))
            {
                _currentCapture = null;
            }
        }
        #endregion


        #region Grid methods

        /// <summary>
        /// Resolves the active row's device by IP, using the first child for a group row. It
        /// returns null when no row is active, when the row yields an empty IP, or when the IP is
        /// not in _devices.
        /// </summary>
        private NetworkDevice GetSelectedDevice()
        {
            if (MonitorUltraGrid.ActiveRow == null)
                return null;

            var deviceIP = GetDeviceIP(MonitorUltraGrid.ActiveRow);

            NetworkDevice device;
            lock (_devices)
            {
                _devices.TryGetValue(deviceIP, out device);
            }
            return device;
        }

        /// <summary>
        /// Group-by rows are skipped, so only interface rows are returned.
        /// </summary>
        private List<NetworkInterfaceInfo> GetSelectedInterfaces()
        {
            var result = new List<NetworkInterfaceInfo>();
            foreach (UltraGridRow row in MonitorUltraGrid.Selected.Rows)
            {
                if (!row.IsGroupByRow)
                    result.Add(row.ListObject as NetworkInterfaceInfo);
            }
            return result;
        }

        /// <summary>
        /// Hides the group-by box and helper columns, then sorts and groups by device IP so each
        /// device forms one collapsible group with its IP column hidden. Interface, traffic in and
        /// traffic out take positions 0, 1 and 2, and the sending column position 5.
        /// </summary>
        private void MonitorUltraGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            MonitorUltraGrid.DisplayLayout.GroupByBox.Hidden = true;

            MonitorUltraGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            MonitorUltraGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            MonitorUltraGrid.DisplayLayout.Appearance.TextVAlign = VAlign.Middle;

            var columns = MonitorUltraGrid.DisplayLayout.Bands[0].Columns;
            columns[Constants.SnmpIndexColumn].Hidden = true;
            columns[Constants.DeviceColumn].Hidden = true;
            columns[Constants.SendingNetFlowBooleanColumn].Hidden = true;

            var deviceIPColumn = columns[Constants.DeviceIPColumn];
            deviceIPColumn.HiddenWhenGroupBy = DefaultableBoolean.True;
            MonitorUltraGrid.DisplayLayout.Bands[0].SortedColumns.Add(deviceIPColumn, false, true);

            var interfaceColumn = columns[Constants.InterfaceColumn];
            interfaceColumn.Header.VisiblePosition = 0;
            interfaceColumn.Header.Appearance.TextHAlign = HAlign.Left;
            interfaceColumn.Header.Caption = Constants.InterfaceColumnCaption;
            interfaceColumn.Width = 263;

            var trafficInColumn = columns[Constants.TrafficInColumn];
            trafficInColumn.CellAppearance.TextHAlign = HAlign.Right;
            trafficInColumn.Header.VisiblePosition = 1;
            trafficInColumn.Header.Appearance.Image = Properties.Resources.TrafficIn;
            trafficInColumn.Header.Caption = Constants.TrafficInColumnCaption;
            trafficInColumn.Width = 86;
            trafficInColumn.Editor = GetEditor();

            var trafficOutColumn = columns[Constants.TrafficOutColumn];
            trafficOutColumn.CellAppearance.TextHAlign = HAlign.Right;
            trafficOutColumn.Header.Appearance.Image = Properties.Resources.TrafficOut;
            trafficOutColumn.Header.Caption = Constants.TrafficOutColumnCaption;
            trafficOutColumn.Header.VisiblePosition = 2;
            trafficOutColumn.Width = 89;
            trafficOutColumn.Editor = GetEditor();

            var sendingNetFlowColumn = columns[Constants.SendingNetFlowImageColumn];
            sendingNetFlowColumn.CellAppearance.ImageHAlign = HAlign.Center;
            sendingNetFlowColumn.Header.VisiblePosition = 5;
            sendingNetFlowColumn.Header.Appearance.TextHAlign = HAlign.Center;
            sendingNetFlowColumn.Header.Caption = Constants.SendingNetFlowColumnCaption;
            sendingNetFlowColumn.SortIndicator = SortIndicator.Descending;
            sendingNetFlowColumn.Width = 102;
        }

        /// <summary>
        /// Each traffic column gets its own editor; its data filter formats values as bits with
        /// automatic unit scaling.
        /// </summary>
        private static EmbeddableEditorBase GetEditor()
        {
            return new EditorWithText
            {
                DataFilter = new BytesEditorDataFilter(UnitType.Bits)
                {
                    AutoScale = true,
                    MeasurementType = MeasurementType.SNMP,
                }
            };
        }

        /// <summary>
        /// Recomputes the sending flag and checkmark for each interface row. This runs when a row
        /// is created and on every timer refresh, so rows follow the NetFlow timeout window.
        /// </summary>
        private void MonitorUltraGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            var nicInfo = e.Row.ListObject as NetworkInterfaceInfo;
            if (nicInfo != null)
            {
                if (InterfaceInNetFlowStream(nicInfo))
                {
                    nicInfo.SendingNetFlow = true;
                    nicInfo.SendingNetFlowImage = CheckmarkImage;
                }
                else
                {
                    nicInfo.SendingNetFlow = false;
                    nicInfo.SendingNetFlowImage = null;
                }
            }
        }

        /// <summary>
        /// The group row takes its device name and vendor icon from its first child.
        /// SelectedDeviceName and GetDeviceName read that name back from Description.
        /// </summary>
        private void MonitorUltraGrid_InitializeGroupByRow(object sender, InitializeGroupByRowEventArgs e)
        {
            var nif = e.Row.ChildBands[0].Rows[0].ListObject as NetworkInterfaceInfo;
            if (nif == null) return;
            e.Row.Description = nif.DeviceName;
            var device = nif.Device;
            e.Row.Appearance.Image = device.VendorInfo.VendorIcon;
        }
        #endregion

        #region Other stuff

        private void MonitorUltraGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            CredentialsButtonsVisibility();
        }

        /// <summary>
        /// The designer runs this every 3000 ms: it refreshes every row with InitializeRow fired,
        /// then updates the monitor.
        /// </summary>
        private void MainTimer_Tick(object sender, EventArgs e)
        {
            MonitorUltraGrid.Rows.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.FireInitializeRow, true);
            _monitor.UpdateMonitoringInfo();
        }

        private void AddButton_ClickEvent(object sender, EventArgs e)
        {
            ShowAddDeviceCredentials();
        }

        /// <summary>
        /// A null result means the dialog was cancelled, and result[0] is the device IP. An IP
        /// already in storage needs confirmation before its stored credentials are replaced.
        /// </summary>
        private void ShowAddDeviceCredentials()
        {
            var mgr = new CredentialManager
                          {
                              Title = Strings.AddCredentialsTitle,
                              DeviceDescription = Strings.CredentialsDeviceDescription
                          };

            var result = mgr.ShowSNMPCredentials();
            if (result == null)
                return;

            var deviceIp = result[0];
            if (_storage.ContainsDevice(deviceIp))
            {
                var message = string.Format(Messages.DeviceExists, deviceIp);
                DialogResult dr = MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr != DialogResult.Yes)
                    return;
            }


            // A two-element result is stored as SNMP v2 and a ten-element one as SNMP v3. Any
            // other length stores nothing but still triggers a lookup.
            switch (result.Length)
            {
                case 2:
                    _storage.AddDevice(deviceIp, SNMPVersion.SNMP2, result[1]);
                    break;
                case 10:
                    _storage.AddDevice(deviceIp, SNMPVersion.SNMP3, result[1]);
                    break;
            }
            _deviceLookup.LookupDeviceInfo(deviceIp);
        }

        private void OpenButton_ClickEvent(object sender, EventArgs e)
        {
            BrowseForSaveLocation();
        }

        /// <summary>
        /// The chosen name is only written into the path field; nothing is created until an
        /// analysis starts.
        /// </summary>
        private void BrowseForSaveLocation()
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.DefaultExt = Strings.AnalysisFileExtension;
                dlg.Title = Strings.SaveCaptureTitle;
                dlg.Filter = Strings.OpenFileFilter;
                dlg.AddExtension = true;

                dlg.InitialDirectory = DirectoryHelper.CaptureDocumentsDirectory;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    fileInput.Text = dlg.FileName;
                }
            }
        }

        /// <summary>
        /// Removes the device and all its grid entries under both locks, with grid row
        /// synchronization suspended during the removal. Its stored credentials are dropped and the
        /// device is disposed. Unknown IPs are ignored.
        /// </summary>
        private void RemoveDevice(string ipAddress)
        {
            NetworkDevice device;
            lock (_devices)
            {
                if (_devices.ContainsKey(ipAddress))
                {
                    device = _devices[ipAddress];
                    _devices.Remove(ipAddress);

                    MonitorUltraGrid.SuspendRowSynchronization();

                    lock (_items)
                    {
                        foreach (var info in device.Interfaces)
                        {
                            _items.Remove(info);
                        }
                    }
                    _storage.RemoveDevice(ipAddress);
                    device.Dispose();

                    MonitorUltraGrid.ResumeRowSynchronization();
                }
            }
        }

        private void RemoveButton_ClickEvent(object sender, EventArgs e)
        {
            RemoveSelectedDevice();
        }

        /// <summary>
        /// Asks before removing. The active row and the selection are cleared whatever the answer,
        /// so the buttons update to disabled.
        /// </summary>
        private void RemoveSelectedDevice()
        {
            var row = MonitorUltraGrid.ActiveRow;
            if (row == null)
                return;
            var deviceName = GetDeviceName(row);
            var message = string.Format(Messages.RemoveDevice, deviceName);
            var result = MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                var ip = GetDeviceIP(MonitorUltraGrid.ActiveRow);
                RemoveDevice(ip);
            }
            MonitorUltraGrid.ActiveRow = null;
            MonitorUltraGrid.Selected.Rows.Clear();
            CredentialsButtonsVisibility();
        }

        /// <summary>
        /// Group rows give their Description; interface rows give their device name; any other row
        /// gives an empty string.
        /// </summary>
        private static string GetDeviceName(UltraGridRow activeRow)
        {
            string result;
            if (activeRow.IsGroupByRow)
            {
                result = activeRow.Description;
            }
            else
            {
                var nif = activeRow.ListObject as NetworkInterfaceInfo;
                if (nif != null)
                {
                    result = nif.DeviceName;
                }
                else
                {
                    result = string.Empty;
                }
            }
            return result;
        }

        /// <summary>
        /// A group row is resolved through its first child; rows without an interface object give
        /// an empty string.
        /// </summary>
        private static string GetDeviceIP(UltraGridRow row)
        {
            if (row.IsGroupByRow)
            {
                row = row.ChildBands[0].Rows[0];
            }
            var nif = row.ListObject as NetworkInterfaceInfo;
            if (nif != null)
            {
                return nif.DeviceIPAddress;
            }
            return string.Empty;
        }

        /// <summary>
        /// Prefills the dialog from stored data found by IP, then by device name, defaulting to
        /// version 1 and no profile. On this path a two-element result is stored as SNMP v1, and
        /// any other length as SNMP v3 with the set name taken from the CredentialSetName index.
        /// The lookup is then repeated with the new credentials.
        /// </summary>
        private void ChangeCredentialsButton_ClickEvent(object sender, EventArgs e)
        {
            if (MonitorUltraGrid.ActiveRow == null)
                return;
            var deviceIP = GetDeviceIP(MonitorUltraGrid.ActiveRow);
            var deviceName = GetDeviceName(MonitorUltraGrid.ActiveRow);

            int snmpVersion = 1;
            string profileName = string.Empty;
            DeviceCredentialInfo deviceData;
            if (_storage.GetDeviceData(deviceIP, out deviceData))
            {
                snmpVersion = Convert.ToInt32(deviceData.SNMPVersion);
                profileName = deviceData.CredentialSet;
            }
            else if (_storage.GetDeviceData(deviceName, out deviceData))
            {
                snmpVersion = Convert.ToInt32(deviceData.SNMPVersion);
                profileName = deviceData.CredentialSet;
            }

            var mgr = new CredentialManager();
            var result = mgr.ShowModifiableSNMPCredentials(deviceIP, profileName, snmpVersion);

            if (result == null)
                return;


            if (result.Length == 2)
            {
                _storage.AddDevice(result[0], SNMPVersion.SNMP1, result[1]);
            }
            else
            {
                var indexOfCredentialSetName = Convert.ToInt32(TrafficMonitor.Constants.SNMP3CredentialsIndexes.CredentialSetName);
                _storage.AddDevice(result[0], SNMPVersion.SNMP3, result[indexOfCredentialSetName]);
            }

            _deviceLookup.LookupDeviceInfo(deviceIP);
        }

        /// <summary>
        /// Settings are saved after the close is final, so a cancelled close saves nothing.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            SaveSettings();
            base.OnClosed(e);
        }

        /// <summary>
        /// Refuses new runtime data while waiting for flow or starting an analysis. During a
        /// capture it first closes the traffic window and refuses only if that window is still
        /// visible afterwards.
        /// </summary>
        private void Application_RuntimeDataChange(object sender, RuntimeDataChangeEventArgs e)
        {
            bool allow = true;

            if (_waitingForNetFlowData)
            {
                allow = false;
            }
            else if (_waitingForUserInput)
            {
                allow = false;
            }
            else if (CaptureInProgress && _trafficForm != null)
            {
                _waitingForUserInput = true;
                _trafficForm.Close();

                _waitingForUserInput = false;

                if (_trafficForm.Visible)
                    allow = false;
            }

            if (!allow)
                e.Cancel = true;
        }

        /// <summary>
        /// Accepted runtime data re-runs the whole Init sequence with the new values.
        /// </summary>
        private void Application_RuntimeDataChanged(object sender, RuntimeDataChangedEventArgs e)
        {
            Init();

        }

        /// <summary>
        /// Restarts the receiver on the edited port; the button stays disabled until the port
        /// changes again.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            ApplyButton.Enabled = false;
            _receiverService.Stop();
            _receiverService.Port = SelectedPort;
            _receiverService.Start();
        }

        /// <summary>
        /// Reads only the cached database, so it returns null until GetDiscoveryDb has loaded one.
        /// The constructor calls GetDiscoveryDb first, so null here means the file was missing.
        /// Every call builds a new VendorInfo.
        /// </summary>
        private static VendorInfo GetUnknownVendor()
        {
            if (__discoveryDB == null)
                return null;

            var vendorImage = __discoveryDB.GetUnknownVendorIcon();
            const string vendorName = "Unknown";
            return new VendorInfo(vendorName, vendorImage);
        }

        /// <summary>
        /// Searches only top-level rows, matching a group row by its first child's device IP; null
        /// when no group matches.
        /// </summary>
        private UltraGridRow FindDeviceRow(string deviceIP)
        {
            foreach (UltraGridRow row in MonitorUltraGrid.Rows)
            {
                if (row.IsGroupByRow)
                {
                    var nif = row.ChildBands[0].Rows[0].ListObject as NetworkInterfaceInfo;
                    if (nif != null && nif.DeviceIPAddress == deviceIP)
                    {
                        return row;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Posted with BeginInvoke, so the refresh runs later on the UI thread, after AddDevice has
        /// released the _devices lock.
        /// </summary>
        private void RefreshRow(string ipAddress)
        {
            const RefreshRow refreshBehavior = Infragistics.Win.UltraWinGrid.RefreshRow.FireInitializeRow;
            BeginInvoke(new MethodInvoker(() =>
                                              {
                                                  var row = FindDeviceRow(ipAddress);
                                                  if (row != null)
                                                      row.Refresh(refreshBehavior, true);
                                              }));

        }

        private void PortNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ApplyButton.Enabled = true;
        }

        /// <summary>
        /// Removing and changing credentials need a selected row. The toolbar's remove tool mirrors
        /// the remove button.
        /// </summary>
        private void CredentialsButtonsVisibility()
        {
            if (MonitorUltraGrid.DisplayLayout.Rows.Count == 0
                || MonitorUltraGrid.Selected.Rows.Count == 0
                )
            {
                RemoveButton.Enabled = false;
                ChangeCredentialsButton.Enabled = false;
            }
            else
            {
                RemoveButton.Enabled = true;
                ChangeCredentialsButton.Enabled = true;
            }

            ToolbarsManager.Tools["Remove NetFlow Device"].SharedProps.Enabled = RemoveButton.Enabled;
        }

        /// <summary>
        /// Copy, Paste and Cut are enabled only when one of the two editors has focus at the moment
        /// the Edit menu opens.
        /// </summary>
        private void ToolbarsManager_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            if (e.Tool.Key == "Edit")
            {
                ToolbarsManager.Tools["Copy"].SharedProps.Enabled = IsEditorEnabled();
                ToolbarsManager.Tools["Paste"].SharedProps.Enabled = IsEditorEnabled();
                ToolbarsManager.Tools["Cut"].SharedProps.Enabled = IsEditorEnabled();
            }
        }

        private bool IsEditorEnabled()
        {
            return fileInput.Focused || PortNumericUpDown.Focused;
        }

        /// <summary>
        /// Hides this form only when the user actually picked a capture file.
        /// </summary>
        private void OpenExistingFile()
        {
            string fileName;
            if (FileHelper.BrowseForCaptureFile(this, out fileName))
                Hide();
        }

        /// <summary>
        /// Saves the path only if it is valid. The device list in the settings is replaced by the
        /// current devices before saving.
        /// </summary>
        private void SaveSettings()
        {
            __settings.SaveSettings(this);

            if (PathHelper.IsValidPath(fileInput.Text))
                __settings.LastCaptureFile = fileInput.Text;

            _storage.Save();
            __settings.DeviceList.Clear();
            __settings.DeviceList.AddRange(_devices.Values);
            __settings.Save();
        }

        /// <summary>
        /// Lookups complete off the UI thread. The merge is posted to the UI thread and replaces
        /// the stored device's details via update true.
        /// </summary>
        private void DeviceLookupComplete(object sender, DeviceLookupEventArgs<ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor.NetworkDevice> e)
        {
            BeginInvoke(new MethodInvoker(() =>
                                              {
                                                  AddDevice(e.Device, true);
                                              }));
        }

        /// <summary>
        /// The runtime device's first request gets the command-line credentials, once. Other
        /// requests use stored data, and nothing is set when there is none or its set name is
        /// empty. Versions 1 and 2 use the set name as the v2 credential; version 3 reads eight
        /// private fields by position from the credential manager.
        /// </summary>
        private void GetCredentialHint(object sender, CredentialHintEventArgs<string> e)
        {
            lock (_lockObject)
            {
                if (_overrideGetCredentialHint
                    && NetFlowApplication.RuntimeData.Device.Credentials != null
                    && e.Device == NetFlowApplication.RuntimeData.Device.IPAddress
                    )
                {
                    e.Credentials = NetFlowApplication.RuntimeData.Device.Credentials;
                    _overrideGetCredentialHint = false;
                    return;
                }
            }

            DeviceCredentialInfo credentials;
            if (!_storage.GetDeviceData(e.Device, out credentials))
                return;

            if (string.IsNullOrEmpty(credentials.CredentialSet))
                return;

            switch (credentials.SNMPVersion)
            {
                case SNMPVersion.SNMP1:
                case SNMPVersion.SNMP2:
                    e.Credentials = new SNMPCredentialsV2(credentials.CredentialSet);
                    break;
                case SNMPVersion.SNMP3:
                    var mgr = new CredentialManager();
                    var snmpDetails = mgr.GetSNMP3PrivateData(credentials.CredentialSet);
                    var snmpCredentials = new SNMPCredentialsV3();
                    snmpCredentials.UserName = snmpDetails[0];
                    snmpCredentials.ContextName = snmpDetails[1];
                    snmpCredentials.AuthenticationPassword = snmpDetails[2];
                    snmpCredentials.AuthenticationType = EnumHelper.ParseEnum<AuthenticationTypes>(snmpDetails[3]);
                    snmpCredentials.AuthenticationKey = snmpDetails[4];
                    snmpCredentials.PrivacyPassword = snmpDetails[5];
                    snmpCredentials.PrivacyType = EnumHelper.ParseEnum<PrivacyTypes>(snmpDetails[6]);
                    snmpCredentials.PrivacyKey = snmpDetails[7];
                    e.Credentials = snmpCredentials;
                    break;
            }
        }

        /// <summary>
        /// Stores the credentials the lookup found for a device under their SNMP version and set
        /// name.
        /// </summary>
        private void CredentialsFound(object sender, NewCredentialsEventArgs e)
        {
            _storage.AddDevice(e.Device, e.SNMPVersion, e.CredentialSet);
        }

        private void RecentFileOpened(object sender, EventArgs e)
        {
            Hide();
        }
        /// <summary>
        /// Opens help only when the documentation page exists under the executable folder; the path
        /// is built by plain concatenation onto ExeLocation.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var exePath = DirectoryHelper.ExeLocation;

            var file = exePath + "Documentation\\default.htm";

            if (System.IO.File.Exists(file))
                FileHelper.OpenHelp();
        }

        /// <summary>
        /// The getting-started dialog is shown modally only on the first launch, after which the
        /// setting is cleared.
        /// </summary>
        private void ConfigurationForm_Shown(object sender, EventArgs e)
        {
            if (Settings.Default.FirstTimeLaunch)
            {
                GettingStarted gettingStarted = new GettingStarted();
                gettingStarted.ShowDialog(this);
                Settings.Default.FirstTimeLaunch = false;
            }
        }
        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Releases designer components and the static checkmark image when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                CheckmarkImage.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo13 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Add NetFlow Device", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo11 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Delete selected device", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo12 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Change credentials of selected device", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Help");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationForm));
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open Analysis File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Recent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add NetFlow Device");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove NetFlow Device");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cisco Config Viewer");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ping");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Port Scanner");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Telnet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Traceroute");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Application Mappings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SNMP Credentials");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HelpMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Content");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Open Analysis File");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Content");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cisco Config Viewer");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ping");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Port Scanner");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Telnet");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Traceroute");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Application Mappings");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SNMP Credentials");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Recent");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add NetFlow Device");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove NetFlow Device");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("DeviceGridContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add NetFlow Device");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove NetFlow Device");
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            this.MainFillPanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.MainPanel = new Infragistics.Win.Misc.UltraGroupBox();
            this.fileInput = new System.Windows.Forms.TextBox();
            this.OpenButton = new Infragistics.Win.Misc.UltraButton();
            this.CaptureFileLabel = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.StartAnalysisButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.AddButton = new Infragistics.Win.Misc.UltraButton();
            this.RemoveButton = new Infragistics.Win.Misc.UltraButton();
            this.ChangeCredentialsButton = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.MonitorUltraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.PortNumericUpDown = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ListenOnPortLabel = new System.Windows.Forms.Label();
            this.DefaultPortLabel = new System.Windows.Forms.Label();
            this.ApplyButton = new System.Windows.Forms.Button();
            this._Configuration_window_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._Configuration_window_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Configuration_window_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Configuration_window_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.MainImageList = new System.Windows.Forms.ImageList(this.components);
            this.MainTimer = new System.Windows.Forms.Timer(this.components);
            this.StatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.ToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.MainFillPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainPanel)).BeginInit();
            this.MainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MonitorUltraGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PortNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // MainFillPanel
            // 
            this.MainFillPanel.BackColor = System.Drawing.Color.Transparent;
            this.MainFillPanel.Controls.Add(this.pictureBox1);
            this.MainFillPanel.Controls.Add(this.MainPanel);
            this.MainFillPanel.Controls.Add(this.PortNumericUpDown);
            this.MainFillPanel.Controls.Add(this.ListenOnPortLabel);
            this.MainFillPanel.Controls.Add(this.DefaultPortLabel);
            this.MainFillPanel.Controls.Add(this.ApplyButton);
            this.MainFillPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.MainFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainFillPanel.Location = new System.Drawing.Point(0, 20);
            this.MainFillPanel.Name = "MainFillPanel";
            this.MainFillPanel.Size = new System.Drawing.Size(572, 375);
            this.MainFillPanel.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.sw_logo;
            this.pictureBox1.Location = new System.Drawing.Point(477, 334);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(87, 20);
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // MainPanel
            // 
            this.MainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MainPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderLine;
            this.MainPanel.Controls.Add(this.fileInput);
            this.MainPanel.Controls.Add(this.OpenButton);
            this.MainPanel.Controls.Add(this.CaptureFileLabel);
            this.MainPanel.Controls.Add(this.linkLabel1);
            this.MainPanel.Controls.Add(this.StartAnalysisButton);
            this.MainPanel.Controls.Add(this.label1);
            this.MainPanel.Controls.Add(this.AddButton);
            this.MainPanel.Controls.Add(this.RemoveButton);
            this.MainPanel.Controls.Add(this.ChangeCredentialsButton);
            this.MainPanel.Controls.Add(this.ultraGroupBox1);
            this.MainPanel.Location = new System.Drawing.Point(9, 6);
            this.MainPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.MainPanel.MinimumSize = new System.Drawing.Size(250, 200);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(555, 317);
            this.MainPanel.TabIndex = 0;
            // 
            // fileInput
            // 
            this.fileInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileInput.Location = new System.Drawing.Point(9, 282);
            this.fileInput.MinimumSize = new System.Drawing.Size(120, 20);
            this.fileInput.Name = "fileInput";
            this.fileInput.Size = new System.Drawing.Size(509, 21);
            this.fileInput.TabIndex = 10;
            // 
            // OpenButton
            // 
            this.OpenButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Browse;
            appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.OpenButton.Appearance = appearance1;
            this.OpenButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXP;
            this.OpenButton.Location = new System.Drawing.Point(524, 279);
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.Size = new System.Drawing.Size(24, 24);
            this.OpenButton.TabIndex = 11;
            this.OpenButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.OpenButton.Click += new System.EventHandler(this.OpenButton_ClickEvent);
            // 
            // CaptureFileLabel
            // 
            this.CaptureFileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CaptureFileLabel.AutoSize = true;
            this.CaptureFileLabel.Location = new System.Drawing.Point(6, 265);
            this.CaptureFileLabel.Name = "CaptureFileLabel";
            this.CaptureFileLabel.Size = new System.Drawing.Size(67, 13);
            this.CaptureFileLabel.TabIndex = 9;
            this.CaptureFileLabel.Text = "Capture file:";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(133, 22);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(98, 13);
            this.linkLabel1.TabIndex = 12;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Setting up NetFlow";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // StartAnalysisButton
            // 
            this.StartAnalysisButton.Location = new System.Drawing.Point(9, 16);
            this.StartAnalysisButton.Name = "StartAnalysisButton";
            this.StartAnalysisButton.Size = new System.Drawing.Size(118, 25);
            this.StartAnalysisButton.TabIndex = 1;
            this.StartAnalysisButton.Text = " Start Flow Capture";
            this.StartAnalysisButton.UseVisualStyleBackColor = true;
            this.StartAnalysisButton.Click += new System.EventHandler(this.StartAnalysisButton_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(167, 22);
            this.label1.TabIndex = 4;
            this.label1.Text = "Select an interface to analyze:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // AddButton
            // 
            this.AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.AddNewMappingTr;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.AddButton.Appearance = appearance2;
            this.AddButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXP;
            this.AddButton.Location = new System.Drawing.Point(464, 46);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(29, 24);
            this.AddButton.TabIndex = 6;
            ultraToolTipInfo13.ToolTipText = "Add NetFlow Device";
            this.ToolTipManager.SetUltraToolTip(this.AddButton, ultraToolTipInfo13);
            this.AddButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.AddButton.Click += new System.EventHandler(this.AddButton_ClickEvent);
            // 
            // RemoveButton
            // 
            this.RemoveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.DeleteTr;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.RemoveButton.Appearance = appearance3;
            this.RemoveButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXP;
            this.RemoveButton.Location = new System.Drawing.Point(493, 46);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(24, 24);
            this.RemoveButton.TabIndex = 7;
            ultraToolTipInfo11.ToolTipText = "Delete selected device";
            this.ToolTipManager.SetUltraToolTip(this.RemoveButton, ultraToolTipInfo11);
            this.RemoveButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_ClickEvent);
            // 
            // ChangeCredentialsButton
            // 
            this.ChangeCredentialsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Keys;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ChangeCredentialsButton.Appearance = appearance4;
            this.ChangeCredentialsButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsXP;
            this.ChangeCredentialsButton.Location = new System.Drawing.Point(517, 46);
            this.ChangeCredentialsButton.Name = "ChangeCredentialsButton";
            this.ChangeCredentialsButton.Size = new System.Drawing.Size(24, 24);
            this.ChangeCredentialsButton.TabIndex = 8;
            ultraToolTipInfo12.ToolTipText = "Change credentials of selected device";
            this.ToolTipManager.SetUltraToolTip(this.ChangeCredentialsButton, ultraToolTipInfo12);
            this.ChangeCredentialsButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ChangeCredentialsButton.Click += new System.EventHandler(this.ChangeCredentialsButton_ClickEvent);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.Controls.Add(this.MonitorUltraGrid);
            this.ultraGroupBox1.Location = new System.Drawing.Point(9, 72);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(539, 188);
            this.ultraGroupBox1.TabIndex = 5;
            // 
            // MonitorUltraGrid
            // 
            this.MonitorUltraGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ToolbarsManager.SetContextMenuUltra(this.MonitorUltraGrid, "DeviceGridContextMenu");
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.MonitorUltraGrid.DisplayLayout.Appearance = appearance5;
            this.MonitorUltraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.MonitorUltraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.MonitorUltraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance6.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance6.BorderColor = System.Drawing.SystemColors.Window;
            this.MonitorUltraGrid.DisplayLayout.GroupByBox.Appearance = appearance6;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.MonitorUltraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
            this.MonitorUltraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Inset;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance8.BackColor2 = System.Drawing.SystemColors.Control;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBottomUp;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.MonitorUltraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
            this.MonitorUltraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.MonitorUltraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MonitorUltraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance9;
            appearance10.BackColor = System.Drawing.SystemColors.Highlight;
            appearance10.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.MonitorUltraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance10;
            this.MonitorUltraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.MonitorUltraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            this.MonitorUltraGrid.DisplayLayout.Override.CardAreaAppearance = appearance11;
            appearance12.BorderColor = System.Drawing.Color.Transparent;
            appearance12.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.MonitorUltraGrid.DisplayLayout.Override.CellAppearance = appearance12;
            this.MonitorUltraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.MonitorUltraGrid.DisplayLayout.Override.CellPadding = 0;
            this.MonitorUltraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.MonitorUltraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.White;
            this.MonitorUltraGrid.DisplayLayout.Override.RowAppearance = appearance13;
            this.MonitorUltraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.MonitorUltraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            this.MonitorUltraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            this.MonitorUltraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.MonitorUltraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.MonitorUltraGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.MonitorUltraGrid.Location = new System.Drawing.Point(6, 5);
            this.MonitorUltraGrid.Name = "MonitorUltraGrid";
            this.MonitorUltraGrid.Size = new System.Drawing.Size(527, 176);
            this.MonitorUltraGrid.TabIndex = 0;
            this.MonitorUltraGrid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChange;
            this.MonitorUltraGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.MonitorUltraGrid_InitializeLayout);
            this.MonitorUltraGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.MonitorUltraGrid_AfterSelectChange);
            this.MonitorUltraGrid.InitializeGroupByRow += new Infragistics.Win.UltraWinGrid.InitializeGroupByRowEventHandler(this.MonitorUltraGrid_InitializeGroupByRow);
            this.MonitorUltraGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.MonitorUltraGrid_InitializeRow);
            // 
            // PortNumericUpDown
            // 
            this.PortNumericUpDown.AlwaysInEditMode = true;
            this.PortNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PortNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::ValteMex.NetFlowRealtime.UI.Properties.Settings.Default, "NetFlowPort", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.PortNumericUpDown.Location = new System.Drawing.Point(90, 330);
            this.PortNumericUpDown.MinValue = 0;
            this.PortNumericUpDown.Name = "PortNumericUpDown";
            this.PortNumericUpDown.PromptChar = ' ';
            this.PortNumericUpDown.Size = new System.Drawing.Size(66, 22);
            this.PortNumericUpDown.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnRight;
            this.PortNumericUpDown.TabIndex = 12;
            this.PortNumericUpDown.Value = global::ValteMex.NetFlowRealtime.UI.Properties.Settings.Default.NetFlowPort;
            this.PortNumericUpDown.ValueChanged += new System.EventHandler(this.PortNumericUpDown_ValueChanged);
            // 
            // ListenOnPortLabel
            // 
            this.ListenOnPortLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ListenOnPortLabel.AutoSize = true;
            this.ListenOnPortLabel.Location = new System.Drawing.Point(10, 334);
            this.ListenOnPortLabel.Name = "ListenOnPortLabel";
            this.ListenOnPortLabel.Size = new System.Drawing.Size(77, 13);
            this.ListenOnPortLabel.TabIndex = 0;
            this.ListenOnPortLabel.Text = "Listen on port:";
            // 
            // DefaultPortLabel
            // 
            this.DefaultPortLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DefaultPortLabel.AutoSize = true;
            this.DefaultPortLabel.Location = new System.Drawing.Point(87, 354);
            this.DefaultPortLabel.Name = "DefaultPortLabel";
            this.DefaultPortLabel.Size = new System.Drawing.Size(104, 13);
            this.DefaultPortLabel.TabIndex = 3;
            this.DefaultPortLabel.Text = "(Default port: 2055)";
            // 
            // ApplyButton
            // 
            this.ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ApplyButton.Enabled = false;
            this.ApplyButton.Location = new System.Drawing.Point(162, 329);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(75, 23);
            this.ApplyButton.TabIndex = 2;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // _Configuration_window_Toolbars_Dock_Area_Left
            // 
            this._Configuration_window_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Configuration_window_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(215)))));
            this._Configuration_window_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._Configuration_window_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Configuration_window_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 20);
            this._Configuration_window_Toolbars_Dock_Area_Left.Name = "_Configuration_window_Toolbars_Dock_Area_Left";
            this._Configuration_window_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 375);
            this._Configuration_window_Toolbars_Dock_Area_Left.ToolbarsManager = this.ToolbarsManager;
            // 
            // ToolbarsManager
            // 
            this.ToolbarsManager.DesignerFlags = 1;
            this.ToolbarsManager.DockWithinContainer = this;
            this.ToolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ToolbarsManager.ShowFullMenusDelay = 500;
            this.ToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.WindowsXP;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.FloatingLocation = new System.Drawing.Point(151, 237);
            ultraToolbar1.FloatingSize = new System.Drawing.Size(285, 20);
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2,
            popupMenuTool3,
            popupMenuTool4});
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Text = "MainMenu";
            this.ToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance15.Image = ((object)(resources.GetObject("appearance15.Image")));
            buttonTool1.SharedProps.AppearancesSmall.Appearance = appearance15;
            buttonTool1.SharedProps.Caption = "Help button";
            buttonTool1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            popupMenuTool5.Settings.IsSideStripVisible = Infragistics.Win.DefaultableBoolean.False;
            popupMenuTool5.SharedProps.Caption = "File";
            popupMenuTool6.InstanceProps.IsFirstInGroup = true;
            buttonTool4.InstanceProps.IsFirstInGroup = true;
            popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            buttonTool3,
            popupMenuTool6,
            buttonTool4});
            popupMenuTool7.SharedProps.Caption = "Edit";
            popupMenuTool7.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            buttonTool6,
            buttonTool7});
            popupMenuTool8.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.None;
            popupMenuTool8.SharedProps.Caption = "Tools";
            buttonTool15.InstanceProps.IsFirstInGroup = true;
            popupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16});
            popupMenuTool9.SharedProps.Caption = "Help";
            buttonTool17.InstanceProps.IsFirstInGroup = true;
            buttonTool18.InstanceProps.IsFirstInGroup = true;
            popupMenuTool9.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17,
            buttonTool18});
            appearance16.Image = ((object)(resources.GetObject("appearance16.Image")));
            buttonTool19.SharedProps.AppearancesSmall.Appearance = appearance16;
            buttonTool19.SharedProps.Caption = "&Open Flow Capture...";
            buttonTool19.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool19.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            buttonTool20.SharedProps.Caption = "&Exit";
            buttonTool20.SharedProps.Shortcut = System.Windows.Forms.Shortcut.AltF4;
            appearance17.Image = ((object)(resources.GetObject("appearance17.Image")));
            buttonTool21.SharedProps.AppearancesSmall.Appearance = appearance17;
            buttonTool21.SharedProps.Caption = "Cu&t";
            buttonTool21.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool21.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            appearance18.Image = ((object)(resources.GetObject("appearance18.Image")));
            buttonTool22.SharedProps.AppearancesSmall.Appearance = appearance18;
            buttonTool22.SharedProps.Caption = "&Copy";
            buttonTool22.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool22.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            appearance19.Image = ((object)(resources.GetObject("appearance19.Image")));
            buttonTool23.SharedProps.AppearancesSmall.Appearance = appearance19;
            buttonTool23.SharedProps.Caption = "&Paste";
            buttonTool23.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool23.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            buttonTool24.SharedProps.Caption = "&Content...";
            buttonTool25.SharedProps.Caption = "&Close";
            buttonTool26.SharedProps.Caption = "&Cisco Config Viewer";
            buttonTool27.SharedProps.Caption = "&Ping";
            buttonTool28.SharedProps.Caption = "Port Sca&nner";
            buttonTool29.SharedProps.Caption = "&Telnet";
            buttonTool30.SharedProps.Caption = "T&raceroute";
            appearance20.Image = ((object)(resources.GetObject("appearance20.Image")));
            buttonTool31.SharedProps.AppearancesSmall.Appearance = appearance20;
            buttonTool31.SharedProps.Caption = "Application &Mappings...";
            buttonTool31.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance21.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.Keys;
            buttonTool32.SharedProps.AppearancesSmall.Appearance = appearance21;
            buttonTool32.SharedProps.Caption = "&SNMP Credentials";
            buttonTool32.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool33.SharedProps.Caption = "&About Netflow Realtime...";
            popupMenuTool10.SharedProps.Caption = "&Recent";
            appearance22.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.AddNewMappingTr;
            buttonTool34.SharedProps.AppearancesSmall.Appearance = appearance22;
            buttonTool34.SharedProps.Caption = "&Add NetFlow Device...";
            appearance23.Image = global::ValteMex.NetFlowRealtime.UI.Properties.Resources.DeleteTr;
            buttonTool35.SharedProps.AppearancesSmall.Appearance = appearance23;
            buttonTool35.SharedProps.Caption = "R&emove NetFlow Device...";
            popupMenuTool11.SharedProps.Caption = "DeviceGridContextMenu";
            popupMenuTool11.SharedProps.ShowInCustomizer = false;
            popupMenuTool11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool36,
            buttonTool37});
            this.ToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            popupMenuTool5,
            popupMenuTool7,
            popupMenuTool8,
            popupMenuTool9,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            popupMenuTool10,
            buttonTool34,
            buttonTool35,
            popupMenuTool11});
            this.ToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolbarsManager_ToolClick);
            this.ToolbarsManager.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ToolbarsManager_BeforeToolDropdown);
            // 
            // _Configuration_window_Toolbars_Dock_Area_Right
            // 
            this._Configuration_window_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Configuration_window_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(215)))));
            this._Configuration_window_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._Configuration_window_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Configuration_window_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(572, 20);
            this._Configuration_window_Toolbars_Dock_Area_Right.Name = "_Configuration_window_Toolbars_Dock_Area_Right";
            this._Configuration_window_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 375);
            this._Configuration_window_Toolbars_Dock_Area_Right.ToolbarsManager = this.ToolbarsManager;
            // 
            // _Configuration_window_Toolbars_Dock_Area_Top
            // 
            this._Configuration_window_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Configuration_window_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(215)))));
            this._Configuration_window_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._Configuration_window_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Configuration_window_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._Configuration_window_Toolbars_Dock_Area_Top.Name = "_Configuration_window_Toolbars_Dock_Area_Top";
            this._Configuration_window_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(572, 20);
            this._Configuration_window_Toolbars_Dock_Area_Top.ToolbarsManager = this.ToolbarsManager;
            // 
            // _Configuration_window_Toolbars_Dock_Area_Bottom
            // 
            this._Configuration_window_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Configuration_window_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(215)))));
            this._Configuration_window_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._Configuration_window_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Configuration_window_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 395);
            this._Configuration_window_Toolbars_Dock_Area_Bottom.Name = "_Configuration_window_Toolbars_Dock_Area_Bottom";
            this._Configuration_window_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(572, 0);
            this._Configuration_window_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ToolbarsManager;
            // 
            // MainImageList
            // 
            this.MainImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MainImageList.ImageStream")));
            this.MainImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.MainImageList.Images.SetKeyName(0, "dev1.bmp");
            this.MainImageList.Images.SetKeyName(1, "dev2.bmp");
            this.MainImageList.Images.SetKeyName(2, "3d.bmp");
            this.MainImageList.Images.SetKeyName(3, "3dnext.bmp");
            this.MainImageList.Images.SetKeyName(4, "3dprev.bmp");
            this.MainImageList.Images.SetKeyName(5, "add.bmp");
            this.MainImageList.Images.SetKeyName(6, "delete.bmp");
            this.MainImageList.Images.SetKeyName(7, "galochka.bmp");
            this.MainImageList.Images.SetKeyName(8, "lock.bmp");
            this.MainImageList.Images.SetKeyName(9, "galochka_none.bmp");
            // 
            // MainTimer
            // 
            this.MainTimer.Enabled = true;
            this.MainTimer.Interval = 3000;
            this.MainTimer.Tick += new System.EventHandler(this.MainTimer_Tick);
            // 
            // StatusBar
            // 
            this.StatusBar.Location = new System.Drawing.Point(0, 395);
            this.StatusBar.Name = "StatusBar";
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            this.StatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1});
            this.StatusBar.Size = new System.Drawing.Size(572, 23);
            this.StatusBar.TabIndex = 1;
            // 
            // ToolTipManager
            // 
            this.ToolTipManager.ContainingControl = this;
            this.ToolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.WindowsXP;
            // 
            // ConfigurationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 418);
            this.Controls.Add(this.MainFillPanel);
            this.Controls.Add(this._Configuration_window_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._Configuration_window_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._Configuration_window_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._Configuration_window_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.StatusBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(580, 452);
            this.Name = "ConfigurationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ValteMex Real-time NetFlow Analyzer";
            this.Shown += new System.EventHandler(this.ConfigurationForm_Shown);
            this.MainFillPanel.ResumeLayout(false);
            this.MainFillPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainPanel)).EndInit();
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MonitorUltraGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PortNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarsManager)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
