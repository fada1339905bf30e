/*
 * Tests the main configuration window end to end on the test thread. The form singleton is shown,
 * NetFlow datagrams are sent to its receiver port, and any modal dialog it opens is answered by a
 * queued timer step, because a modal dialog blocks the call that opened it. Private fields and
 * controls are reached by reflection through Field, and state is polled with WaitFor, which pumps
 * the message loop. A watchdog cancels and records any modal left open for more than 20 seconds.
 * Dispose then fails the test if a queued step never ran or a dialog had to be cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlowRealtime.UI.Forms;
using ValteMex.NetFlowRealtime.UI.Properties;
using ValteMex.NetFlowRealtime.UI.Resources;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.VendorIcons;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace ValteMex.NetFlowRealtime.UI.Tests
{
    /// <summary>
    /// Drives the main window (one per process, shared with the traffic window's tests) on the test
    /// thread. NetFlow datagrams sent from 127.0.0.x make that device appear; snmpd on 127.0.0.1
    /// (community public, SNMPv3 user shaaes) answers the lookups, the other addresses do not.
    /// The analyzer keeps its data in a fresh folder.
    /// </summary>
    public class ConfigurationFormTests : IDisposable
    {
        /// <summary>
        /// One folder for the whole test run, shared by every test in the process. The static
        /// constructor points the configuration and the toolset log at it before the first instance
        /// reaches the form.
        /// </summary>
        private static readonly string Data = Path.Combine(Path.GetTempPath(), "analyzer-" + Guid.NewGuid().ToString("N"));
        private readonly ConfigurationForm _form;
        /// <summary>
        /// _steps holds one timer per queued dialog action, and _done counts the steps that have
        /// fired. A step fires only after every earlier step has, so actions run in the order they
        /// were queued.
        /// </summary>
        private readonly List<Timer> _steps = new List<Timer>();
        private readonly Dictionary<Form, DateTime> _modals = new Dictionary<Form, DateTime>();
        /// <summary>
        /// _messages collects the texts of the message boxes answered through Answer. _unexpected
        /// collects the modals that the watchdog had to cancel.
        /// </summary>
        private readonly List<string> _messages = new List<string>();
        private readonly List<string> _unexpected = new List<string>();
        private readonly Timer _watchdog = new Timer { Interval = 500 };
        private int _done;

        static ConfigurationFormTests()
        {
            // The toolset log path set here is the file that TheToolsStartForTheSelectedDeviceOnly
            // reads back.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Data);
            Environment.SetEnvironmentVariable("TOOLSET_LOG", Path.Combine(Data, "toolset.log"));
            Directory.CreateDirectory(Data);
        }

        public ConfigurationFormTests()
        {
            // Ticks every 500 ms on the UI thread whenever a test pumps messages. A visible modal
            // that has been open longer than 20 s is recorded and cancelled, so a stuck dialog
            // fails the test instead of hanging it.
            _watchdog.Tick += delegate
            {
                foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    if (!_modals.ContainsKey(modal))
                    {
                        _modals[modal] = DateTime.Now;
                    }
                    else if (DateTime.Now - _modals[modal] > TimeSpan.FromSeconds(20))
                    {
                        // For a message box, the text is read from its msgbox_text field; for any
                        // other form, its type name is recorded.
                        _unexpected.Add(modal.GetType().Name == "MessageBoxForm" ? Field<string>(modal, "msgbox_text") : modal.GetType().Name);
                        modal.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            _watchdog.Start();
            Settings.Default.FirstTimeLaunch = false;
            _form = ConfigurationForm.Instance;
            _form.Show();
            // The receiver field may still be null right after Show, so the constructor polls
            // until it is set.
            Assert.True(WaitFor(() => Field<ReceiverService>(_form, "_receiverService") != null));
        }

        public void Dispose()
        {
            // The next test reuses the same form instance, so traffic windows left open are closed
            // and the form is shown again. The step-count check catches queued dialog actions that
            // never found their dialog.
            foreach (var form in OpenTrafficForms)
                form.Close();
            _form.Show();
            _watchdog.Dispose();
            _steps.ForEach(timer => timer.Dispose());
            Assert.Equal(_steps.Count, _done);
            Assert.Empty(_unexpected);
        }

        [Fact]
        public void TheProgramShowsGettingStartedFirstAndTakesTheDeviceOfASecondStart()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ValteMex.NetFlowRealtime.UI.exe");
            // The first process starts without arguments and must show its Getting Started and
            // main windows. The second process, started with device arguments and a free port,
            // must exit with 0 while the first moves on to preparing a capture.
            using (Process first = Start(exe, string.Empty))
            {
                try
                {
                    Assert.True(WaitFor(() => Windows().Contains("\"Getting Started\"")));
                    Assert.Contains("\"ValteMex Real-time NetFlow Analyzer\"", Windows());
                    using (Process second = Start(exe, "device=127.0.0.1 interfaces=1 community=public port=" + FreePort()))
                        Assert.True(second.WaitForExit(20000) && second.ExitCode == 0);
                    Assert.True(WaitFor(() => Windows().Contains("\"Preparing Flow Capture\"")));
                }
                finally
                {
                    // Killed in finally, so a failed wait does not leave the program running on
                    // the display.
                    first.Kill();
                }
            }
        }

        [Fact]
        public void NetFlowFromADeviceListsItAndItsLookupNamesItsInterfacesAndTraffic()
        {
            Send("127.0.0.1", 1);
            NetworkInterfaceInfo lo = null;
            Assert.True(WaitFor(() => (lo = Interface("127.0.0.1", 1)) != null && lo.InterfaceName == "lo" && lo.SendingNetFlow));
            Assert.NotEqual("127.0.0.1", lo.DeviceName);
            // The device row is the parent whose child band holds lo, and its description must
            // become the looked-up device name.
            Assert.True(WaitFor(() => Grid.Rows.Single(r => r.ChildBands[0].Rows.Any(c => c.ListObject == lo)).Description == lo.DeviceName));
            // Waits for both traffic counters to rise, allowing 20 s instead of the default 15 s.
            Assert.True(WaitFor(() => lo.InTraffic > 0 && lo.OutTraffic > 0, 20000));
        }

        [Fact]
        public void ALookupWithoutCredentialsTriesCommunityPublicAndReportsIt()
        {
            // The queue is used on its own, without the form. device is set by LookupComplete, and
            // found must already have been set by NewCredentialsFound when the asserts run.
            var queue = new DeviceLookupQueue(new DiscoveryDB(DiscoveryDB.DefaultLocation));
            NewCredentialsEventArgs found = null;
            NetworkDevice device = null;
            queue.NewCredentialsFound += (s, e) => found = e;
            queue.LookupComplete += (s, e) => device = e.Device;
            queue.LookupDeviceInfo("127.0.0.1");
            Assert.True(WaitFor(() => device != null));
            queue.Exit();
            Assert.Equal(SNMPVersion.SNMP2, found.SNMPVersion);
            Assert.Equal("public", found.CredentialSet);
            Assert.Equal("Net-SNMP", device.VendorInfo.Name);
            Assert.Equal("lo", device.Interfaces[1].InterfaceName);
        }

        [Fact]
        public void ApplyListensOnTheNewPortAndReportsABusyOne()
        {
            var apply = Field<Button>(_form, "ApplyButton");
            // A socket holding the port makes Apply fail. The message box is answered OK, exactly
            // one message is expected, and the receiver must end up stopped.
            using (var busy = new UdpClient(0))
            {
                _form.SelectedPort = (ushort)((IPEndPoint)busy.Client.LocalEndPoint).Port;
                Assert.True(apply.Enabled);
                Answer(DialogResult.OK);
                apply.PerformClick();
                Assert.Single(_messages);
                Assert.False(Field<ReceiverService>(_form, "_receiverService").Running);
            }
            // Once the busy socket is closed, applying a free port makes the receiver listen
            // again. A device sending to the new port proves it.
            _form.SelectedPort = FreePort();
            apply.PerformClick();
            Send("127.0.0.8", 8);
            Assert.True(WaitFor(() => Interface("127.0.0.8", 8) != null));
        }

        [Fact]
        public void AddingADeviceStoresItsCommunityOrItsSnmpV3SetAndTheLookupUsesIt()
        {
            // A unique set name, so the stored SNMPv3 set cannot match one stored earlier.
            string set = "lab" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Removed first, so the first Add finds no existing device.
            Storage.RemoveDevice("127.0.0.1");
            When(f => f.GetType().Name == "DeviceAndCredentialsForm", f => Fill(f, "127.0.0.1", 2, "public"));
            Field<Button>(_form, "AddButton").PerformClick();
            DeviceCredentialInfo stored;
            Assert.True(Storage.GetDeviceData("127.0.0.1", out stored) && stored.SNMPVersion == SNMPVersion.SNMP2 && stored.CredentialSet == "public");

            // The second Add of the same device passes through three dialogs in order: the device
            // form with version 3, the private-data form for the user, and the DeviceExists
            // message box, which is answered Yes.
            When(f => f.GetType().Name == "DeviceAndCredentialsForm", f => Fill(f, "127.0.0.1", 3, set));
            When(f => f.GetType().Name == "AddPrivateData", f =>
            {
                Field<TextBox>(f, "mUserNameTextBox").Text = "shaaes";
                Field<TextBox>(f, "mAuthenticationPasswordTextBox").Text = "shaaesAuthPass";
                Field<ComboBox>(f, "mAuthenticationTypeComboBox").SelectedIndex = (int)AuthenticationTypes.SHA1;
                Field<TextBox>(f, "mPrivacyPasswordTextBox").Text = "shaaesPrivPass";
                Field<ComboBox>(f, "mPrivacyTypeComboBox").SelectedIndex = (int)PrivacyTypes.AES;
                Field<Button>(f, "mOKButton").PerformClick();
            });
            Answer(DialogResult.Yes);
            Field<Button>(_form, "AddButton").PerformClick();
            Assert.Equal(string.Format(Messages.DeviceExists, "127.0.0.1"), _messages.Single());
            Assert.True(Storage.GetDeviceData("127.0.0.1", out stored) && stored.SNMPVersion == SNMPVersion.SNMP3 && stored.CredentialSet == set);
            NetworkDevice device = null;
            // The stored v3 set must reach the lookup: the device's credentials become
            // SNMPCredentialsV3 and the lookup lists interface 1.
            Assert.True(WaitFor(() => Devices.TryGetValue("127.0.0.1", out device) && device.Credentials is SNMPCredentialsV3 && Interface("127.0.0.1", 1) != null));
            Assert.Equal("shaaes", ((SNMPCredentialsV3)device.Credentials).UserName);
        }

        [Fact]
        public void RemovingADeviceAfterYesDropsItsRowsAndCredentials()
        {
            Send("127.0.0.5", 4);
            Assert.True(WaitFor(() => Interface("127.0.0.5", 4) != null));
            Storage.AddDevice("127.0.0.5", SNMPVersion.SNMP2, "public");
            Select("127.0.0.5", 4);
            // The same removal is tried twice. No must keep the row and clear the selection, so
            // the row is selected again before Yes removes both the row and the stored device.
            Answer(DialogResult.No);
            Field<Button>(_form, "RemoveButton").PerformClick();
            Assert.NotNull(Interface("127.0.0.5", 4));
            Assert.Empty(Grid.Selected.Rows);

            Select("127.0.0.5", 4);
            Answer(DialogResult.Yes);
            Field<Button>(_form, "RemoveButton").PerformClick();
            Assert.Null(Interface("127.0.0.5", 4));
            Assert.False(Storage.ContainsDevice("127.0.0.5"));
            Assert.Equal(string.Format(Messages.RemoveDevice, "127.0.0.5"), _messages.Last());
        }

        [Fact]
        public void ChangingCredentialsStoresTheNewCommunity()
        {
            Send("127.0.0.6", 6);
            Assert.True(WaitFor(() => Interface("127.0.0.6", 6) != null));
            Select("127.0.0.6", 6);
            When(f => f.GetType().Name == "DeviceAndCredentialsForm", f => Fill(f, null, 2, "private"));
            Field<Button>(_form, "ChangeCredentialsButton").PerformClick();
            DeviceCredentialInfo stored;
            Assert.True(Storage.GetDeviceData("127.0.0.6", out stored));
            Assert.Equal(SNMPVersion.SNMP1, stored.SNMPVersion);
            Assert.Equal("private", stored.CredentialSet);
        }

        [Fact]
        public void StartingACaptureOpensTheTrafficWindowOnceItsChecksPass()
        {
            Send("127.0.0.1", 1);
            NetworkInterfaceInfo lo = null;
            Assert.True(WaitFor(() => (lo = Interface("127.0.0.1", 1)) != null && lo.InterfaceName == "lo"));
            string file = Path.Combine(Data, "capture");
            // Each failing start is answered OK and must leave one message, in this order: no row
            // selected, then a folder path, then a path beneath an existing file.
            _form.FileInput = file;
            Grid.Selected.Rows.Clear();
            Answer(DialogResult.OK);
            Start();
            Select("127.0.0.1", 1);
            _form.FileInput = Data + "/";
            Answer(DialogResult.OK);
            Start();
            Assert.Equal(new[] { Messages.InterfaceIsNotSelected, Messages.InvalidPath }, _messages);
            // A plain file named capture makes capture/capture unusable as a path, so starting the
            // capture fails.
            File.WriteAllText(file, string.Empty);
            _form.FileInput = Path.Combine(file, "capture");
            Answer(DialogResult.OK);
            Start();
            Assert.StartsWith(string.Format(Messages.ErrorStartingAnalysis, string.Empty), _messages.Last());
            Assert.Empty(OpenTrafficForms);
            File.Delete(file);

            // With the blocking file deleted, the same path works again. The file and the
            // recent-files entry are expected with the analysis extension appended.
            _form.FileInput = file;
            Start();
            Assert.True(WaitFor(() => OpenTrafficForms.Count == 1 && _form.CaptureInProgress));
            Assert.True(_form.Enabled && !_form.Visible);
            Assert.True(File.Exists(file + Strings.AnalysisFileExtension));
            Assert.Equal(file + Strings.AnalysisFileExtension, NetFlowApplication.RecentFileList.Files[0]);

            _form.Show();
            // A second capture on the same device is refused while one runs. After the traffic
            // window closes, the existing file raises the overwrite question, and answering No
            // opens no window.
            Answer(DialogResult.OK);
            Start();
            Assert.Equal(string.Format(Messages.TooManyCaptures, lo.DeviceName), _messages.Last());
            OpenTrafficForms[0].Close();
            Assert.True(WaitFor(() => !_form.CaptureInProgress));
            Answer(DialogResult.No);
            Start();
            Assert.Equal(Messages.OverwriteCapture, _messages.Last());
            Assert.Empty(OpenTrafficForms);
            Assert.True(_form.Enabled);
        }

        [Fact]
        public void ACommandLineDeviceIsWaitedForThenCapturedAndNewDataWaitsTooLong()
        {
            _form.FileInput = Path.Combine(Data, "waited" + Strings.AnalysisFileExtension);
            string status = null;
            When<ConfigurationEvalDialog>(dialog =>
            {
                status = dialog.Status;
                NetFlowApplication.Instance.ChangeRuntimeData(new[] { "device=127.0.0.9" });
                Send("127.0.0.1", 1);
            });
            NetFlowApplication.Instance.ChangeRuntimeData(new[] { "device=127.0.0.1", "interfaces=1", "community=public" });
            Assert.True(WaitFor(() => OpenTrafficForms.Count == 1));
            Assert.Equal("127.0.0.1", NetFlowApplication.RuntimeData.Device.IPAddress);
            Assert.Equal(string.Format(Messages.WaitingForNetFlow, string.Format(Messages.Device, "127.0.0.1")), status);

            // This device never sends. Closing the wait dialog leaves its interface listed with
            // the name "..." and selected, and starting a capture on it reports that no NetFlow
            // was detected.
            When<ConfigurationEvalDialog>(dialog => dialog.Close());
            NetFlowApplication.Instance.ChangeRuntimeData(new[] { "device=127.0.0.4", "interfaces=5" });
            Assert.True(WaitFor(() => !_form.UseWaitCursor));
            Assert.Empty(OpenTrafficForms);
            Assert.Equal("...", Interface("127.0.0.4", 5).InterfaceName);
            Assert.Same(Interface("127.0.0.4", 5), Grid.Selected.Rows.Single().ListObject);
            Answer(DialogResult.OK);
            Start();
            Assert.Equal(Messages.NetflowNotDetected, _messages.Single());
        }

        [Fact]
        public void ARecentFileOpensInATrafficWindowAndHidesTheMainWindow()
        {
            string file = Path.Combine(Data, "saved" + Strings.AnalysisFileExtension);
            Directory.CreateDirectory(Data);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "netflow.mdb"), file, true);
            // The menu caption is the entry's position in the list followed by its path, and this
            // file is expected as entry 1.
            NetFlowApplication.RecentFileList.Add(file);
            MenuItem("File", "Recent", "1 " + file).PerformClick();
            Assert.Single(OpenTrafficForms);
            Assert.False(_form.Visible);
        }

        [Fact]
        public void CloseHidesTheWindowBesideOthersAndExitClosesTheTrafficWindowsButKeepsAVeto()
        {
            using (var other = new Form())
            {
                other.Show();
                MenuItem("File", "Close").PerformClick();
                Assert.False(_form.Visible);
            }
            _form.Show();
            string file = Path.Combine(Data, "exit" + Strings.AnalysisFileExtension);
            Directory.CreateDirectory(Data);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "netflow.mdb"), file, true);
            Assert.True(FileHelper.OpenCaptureFile(_form, file));
            // A Closing handler that cancels acts as a veto. Exit must still close the traffic
            // windows, while the main window stays visible and its receiver keeps running.
            CancelEventHandler veto = (s, e) => e.Cancel = true;
            _form.Closing += veto;
            try
            {
                MenuItem("File", "Exit").PerformClick();
            }
            finally
            {
                _form.Closing -= veto;
            }
            Assert.Empty(OpenTrafficForms);
            Assert.True(_form.Visible && Field<ReceiverService>(_form, "_receiverService").Running);
            Assert.Equal(Shortcut.AltF4, Field<UltraToolbarsManager>(_form, "ToolbarsManager").Tools["Exit"].SharedProps.Shortcut);
        }

        [Fact]
        public void TheEditMenuWorksOnTheFocusedCaptureFileBox()
        {
            // The Edit menu acts on the focused text box, so the test waits until box.Focused
            // holds before using it.
            var box = Field<TextBox>(_form, "fileInput");
            _form.FileInput = "/tmp/capture.nfc";
            _form.Activate();
            box.Focus();
            Assert.True(WaitFor(() => box.Focused));
            // Copying an empty selection still leaves Paste enabled. Select(5, 7) on
            // /tmp/capture.nfc covers "capture"; pasting it at position 0 puts it in front, and
            // cutting everything empties the box.
            box.Select(0, 0);
            MenuItem("Edit", "Copy").PerformClick();
            Assert.True(Field<UltraToolbarsManager>(_form, "ToolbarsManager").Tools["Paste"].SharedProps.Enabled);
            box.Select(5, 7);
            MenuItem("Edit", "Copy").PerformClick();
            Assert.Equal("capture", Clipboard.GetText());
            box.Select(0, 0);
            MenuItem("Edit", "Paste").PerformClick();
            Assert.Equal("capture/tmp/capture.nfc", _form.FileInput);
            box.SelectAll();
            MenuItem("Edit", "Cut").PerformClick();
            Assert.Equal(string.Empty, _form.FileInput);
        }

        [Fact]
        public void ApplicationMappingsAreSavedOnOkOnly()
        {
            // ssh is the registry's live row for port 22 with protocol 6. Cancel must leave its
            // name as ssh, even though the grid cell was edited to shell.
            var ssh = NetFlowApplication.PortRegistry.Data.FindByPortProtocol(22, 6);
            When<ApplicationMappingForm>(f =>
            {
                Field<DataGridView>(f, "MappingsGrid").Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells["Port"].Value, 22)).Cells["ServiceName"].Value = "shell";
                f.DialogResult = DialogResult.Cancel;
            });
            MenuItem("Tools", "Application Mappings...").PerformClick();
            Assert.Equal("ssh", ssh.ServiceName);

            // On the second opening the row is renamed directly, and two Add clicks each open a
            // short form. Port 9999 is added; port 22 already exists and is refused with a single
            // ServiceExists message, answered OK. OK then saves the mappings to ServicePorts.csv
            // as port,protocol,name lines.
            When<ApplicationMappingForm>(f =>
            {
                ssh.ServiceName = "secure-shell";
                Field<Button>(f, "AddButton").PerformClick();
                Field<Button>(f, "AddButton").PerformClick();
                f.DialogResult = DialogResult.OK;
            });
            // The mapping form's step stays blocked inside its first Add click while the short
            // form is modal. The next step's own timer fills that form, and the second Add then
            // opens the next one.
            foreach (int port in new[] { 9999, 22 })
                When<ApplicationMappingShortForm>(add =>
                {
                    Field<NumericUpDown>(add, "PortEditor").Value = port;
                    Field<TextBox>(add, "NameTextBox").Text = "lab";
                    add.DialogResult = DialogResult.OK;
                });
            Answer(DialogResult.OK);
            MenuItem("Tools", "Application Mappings...").PerformClick();
            string[] saved = File.ReadAllLines(Path.Combine(DirectoryHelper.ApplicationDataLocation, "ServicePorts.csv"));
            Assert.Contains("22,6,secure-shell", saved);
            Assert.Contains("9999,6,lab", saved);
            Assert.Equal(string.Format(Messages.ServiceExists, 22, "TCP"), _messages.Single());
        }

        [Fact]
        public void TheToolsStartForTheSelectedDeviceOnly()
        {
            Grid.ActiveRow = null;
            Answer(DialogResult.OK);
            MenuItem("Tools", "Ping").PerformClick();
            Assert.Equal(Messages.DeviceNotSelected, _messages.Single());

            Send("127.0.0.7", 7);
            Assert.True(WaitFor(() => Interface("127.0.0.7", 7) != null));
            Select("127.0.0.7", 7);
            MenuItem("Tools", "Ping").PerformClick();
            MenuItem("Tools", "Port Scanner").PerformClick();
            string log = Path.Combine(Data, "toolset.log");
            Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == 2));
            Assert.Equal(new[] { "Ping 127.0.0.7", "PortScanner 127.0.0.7 127.0.0.7" }, File.ReadAllLines(log).OrderBy(l => l));
        }

        [Fact]
        public void AboutAndTheCredentialsManagerOpenFromTheMenus()
        {
            var shown = new List<string>();
            // Each dialog records what it is and closes itself, so the menu click returns.
            When<AboutSWLauncher>(f => { shown.Add(f.Text); f.Close(); });
            MenuItem("Help", "About Netflow Realtime...").PerformClick();
            When(f => f.GetType().Name == "CredentialsForm", f => { shown.Add(f.GetType().Name); f.Close(); });
            MenuItem("Tools", "SNMP Credentials").PerformClick();
            Assert.Equal(new[] { "About Netflow Realtime", "CredentialsForm" }, shown);
        }

        [Fact]
        public void ShowingTheWindowAgainEnablesItAndRaisesVisibleChanged()
        {
            int raised = 0;
            _form.VisibleChanged += (s, e) => raised++;
            _form.Enabled = false;
            _form.Hide();
            _form.Show();
            Assert.Equal(2, raised);
            Assert.True(_form.Enabled);
        }

        [Fact]
        public void FixExtensionAddsTheCaptureExtensionUnlessItIsThere()
        {
            // The extension is appended even after another extension, and it is kept when already
            // present in any letter case.
            Assert.Equal("/a/cap" + Strings.AnalysisFileExtension, _form.FixExtension("/a/cap"));
            Assert.Equal("/a/cap.txt" + Strings.AnalysisFileExtension, _form.FixExtension("/a/cap.txt"));
            Assert.Equal("/a/cap" + Strings.AnalysisFileExtension.ToUpper(), _form.FixExtension("/a/cap" + Strings.AnalysisFileExtension.ToUpper()));
        }

        /// <summary>
        /// The traffic windows not yet disposed (a disposed window stays in TrafficForms).
        /// </summary>
        private static List<TrafficForm> OpenTrafficForms
        {
            get { return TrafficForm.TrafficForms.Where(form => !form.IsDisposed).ToList(); }
        }

        /// <summary>
        /// These members read the singleton's fields by reflection, so their names must match the
        /// form's fields.
        /// </summary>
        private static UltraGrid Grid
        {
            get { return Field<UltraGrid>(ConfigurationForm.Instance, "MonitorUltraGrid"); }
        }

        private static DeviceStorage Storage
        {
            get { return Field<DeviceStorage>(ConfigurationForm.Instance, "_storage"); }
        }

        private static Dictionary<string, NetworkDevice> Devices
        {
            get { return Field<Dictionary<string, NetworkDevice>>(ConfigurationForm.Instance, "_devices"); }
        }

        /// <summary>
        /// Finds the interface object bound to a grid row by device address and SNMP index. It
        /// returns null while no such row is listed, which is what WaitFor polls on.
        /// </summary>
        private static NetworkInterfaceInfo Interface(string device, int snmpIndex)
        {
            return Grid.Rows.GetAllNonGroupByRows().Select(r => (NetworkInterfaceInfo)r.ListObject)
                       .FirstOrDefault(nic => nic.DeviceIPAddress == device && nic.SnmpIndex == snmpIndex);
        }

        /// <summary>
        /// Clicks the interface's row (the tests give each interface its own name) in the grid's view.
        /// </summary>
        private static void Select(string device, int snmpIndex)
        {
            var nic = Interface(device, snmpIndex);
            // The row's ancestors are expanded so the nested DataGridView shows the interface.
            // Setting that view's current cell to the cell with the interface name selects the
            // interface through the view a user sees.
            Grid.Rows.GetAllNonGroupByRows().First(r => r.ListObject == nic).ExpandAncestors();
            var view = Grid.Controls.OfType<DataGridView>().Single();
            view.CurrentCell = view.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["InterfaceName"]).First(c => Equals(c.FormattedValue, nic.InterfaceName));
        }

        private void Start()
        {
            Field<Button>(_form, "StartAnalysisButton").PerformClick();
        }

        /// <summary>
        /// The item of the main menu reached through the captions (without their '&amp;'), its menus
        /// opened on the way as a user opens them.
        /// </summary>
        private ToolStripMenuItem MenuItem(params string[] path)
        {
            // The menu strip sits in the toolbar dock area. Each caption's drop-down is opened
            // before the next caption is searched among its items, and the first match wins.
            var strip = Field<Control>(_form, "_Configuration_window_Toolbars_Dock_Area_Top").Controls.OfType<MenuStrip>().Single();
            ToolStripItemCollection items = strip.Items;
            ToolStripMenuItem item = null;
            foreach (string caption in path)
            {
                if (item != null)
                    item.ShowDropDown();
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", string.Empty) == caption);
                items = item.DropDownItems;
            }
            return item;
        }

        private static void Fill(Form form, string device, int version, string credential)
        {
            if (device != null)
                Field<ComboBox>(form, "mDeviceComboBox").Text = device;
            // The version picks the radio button by field name, so it works only where an
            // mSNMP<n>RadioButton field exists.
            Field<RadioButton>(form, "mSNMP" + version + "RadioButton").Checked = true;
            Field<ComboBox>(form, "mCredentialComboBox").Text = credential;
            Field<Button>(form, "mOKButton").PerformClick();
        }

        /// <summary>
        /// Acts on the dialog once it shows and the steps before are done. Each step has its own
        /// timer, as a timer does not tick while its own handler runs a nested dialog.
        /// </summary>
        private void When(Func<Form, bool> match, Action<Form> act)
        {
            // The step number is the step's queue position. Its timer ignores every dialog until
            // all earlier steps have run.
            int step = _steps.Count;
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The last matching visible form in Application.OpenForms is taken, so a dialog
                // opened later wins over one opened earlier that also matches.
                Form dialog = step != _done ? null : Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && match(f));
                if (dialog != null)
                {
                    // The timer is stopped and the step counted before act runs. act may open a
                    // nested modal, and during that modal the next step must already see this one
                    // as done.
                    timer.Stop();
                    _done++;
                    act(dialog);
                }
            };
            _steps.Add(timer);
            timer.Start();
        }

        private void When<T>(Action<T> act, Func<T, bool> ready = null) where T : Form
        {
            // ready lets a caller wait for a dialog's state as well as its type. A null ready
            // accepts any dialog of type T.
            When(f => f is T && (ready == null || ready((T)f)), f => act((T)f));
        }

        /// <summary>
        /// Answers the next message box, keeping its text.
        /// </summary>
        private void Answer(DialogResult answer)
        {
            // Matched by the type name MessageBoxForm. Setting DialogResult ends the modal box, so
            // the call that opened it returns.
            When(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                _messages.Add(Field<string>(f, "msgbox_text"));
                f.DialogResult = answer;
            });
        }

        private static T Field<T>(object owner, string name)
        {
            // Walks up the base types, because GetField does not return private fields declared in
            // a base class. The loop has no stop at Object, so a name that is not found ends in a
            // NullReferenceException once BaseType is null.
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
        }

        /// <summary>
        /// Polls done, pumping the message loop between tries so the form, its timers and the
        /// dialog steps keep running on this thread. Returns false once the limit passes; the
        /// default limit is 15 s.
        /// </summary>
        private static bool WaitFor(Func<bool> done, int milliseconds = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Lets the operating system pick a free UDP port and releases it for the form to take.
        /// </summary>
        private static ushort FreePort()
        {
            using (var client = new UdpClient(0))
                return (ushort)((IPEndPoint)client.Client.LocalEndPoint).Port;
        }

        /// <summary>
        /// A NetFlow v5 datagram from the address, with one flow in and out of each interface.
        /// </summary>
        private void Send(string source, params ushort[] interfaces)
        {
            // Single-byte writes fill only the low bytes of the big-endian header and record
            // fields, so the record count and interface indexes must stay below 256. Offset 1 is
            // the low byte of the version, and offset 3 is the low byte of the record count.
            var datagram = new byte[24 + 48 * interfaces.Length];
            datagram[1] = 5;
            datagram[3] = (byte)interfaces.Length;
            for (int i = 0; i < interfaces.Length; i++)
            {
                int record = 24 + 48 * i;
                datagram[record] = datagram[record + 4] = 10;
                datagram[record + 7] = 1;
                datagram[record + 13] = datagram[record + 15] = (byte)interfaces[i];
                datagram[record + 19] = 1;
                datagram[record + 23] = 100;
                datagram[record + 38] = 17;
            }
            // Binding the sending socket to the given 127.0.0.x address makes the datagram come
            // from that device.
            using (var client = new UdpClient(new IPEndPoint(IPAddress.Parse(source), 0)))
                client.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, _form.SelectedPort));
        }

        private static Process Start(string exe, string arguments)
        {
            // Runs the program under mono with its own configuration and data folders under Data,
            // so it shares no settings with the form in this process.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false };
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Data, "program");
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(Data, "program");
            return Process.Start(info);
        }

        /// <summary>
        /// The names of the windows on the display.
        /// </summary>
        private static string Windows()
        {
            // Lists the X display's window tree. Window names appear in quotes, and the checks
            // match them that way.
            var info = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
                return process.StandardOutput.ReadToEnd();
        }
    }
}
