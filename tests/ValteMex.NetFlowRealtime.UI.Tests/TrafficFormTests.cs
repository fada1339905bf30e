/*
 * Drives the NetFlow traffic window end to end over a temporary copy of the shipped Access
 * database seeded with service names. Live tests build NetFlow v5 datagrams by hand and send them
 * over loopback to a ReceiverService. The receiver hands them to a collector and a capture view,
 * and AssertShown re-queries the panes until the expected rows appear. Saved-capture tests write
 * records straight into the file instead. Dialogs are answered by When, which must be armed before
 * the Click that opens them, and test parallelization is off because the tests share the
 * clipboard, settings and ConfigurationForm.Instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ControlTraffic;
using Infragistics.Win.UltraWinToolbars;
using ValteMex.Common.Utility;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlowRealtime.UI.Forms;
using ValteMex.NetFlowRealtime.UI.Properties;
using ValteMex.NetFlowRealtime.UI.Reports;
using ValteMex.NetFlowRealtime.UI.Resources;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValteMex.NetFlowRealtime.UI.Tests
{
    /// <summary>
    /// Each test captures interface 3 of a NetFlow exporter on 127.0.0.1 into a fresh capture file
    /// with the shipped service names, or opens that file as a saved capture.
    /// </summary>
    public class TrafficFormTests : IDisposable
    {
        /// <summary>
        /// Interface index that the capture view watches; flows whose input is this index count as
        /// inbound, flows whose output is this index count as outbound.
        /// </summary>
        private const ushort Nic = 3;
        private readonly ReceiverService _receiver = new ReceiverService();
        /// <summary>
        /// GetTempFileName creates an empty file here, which the constructor then overwrites with
        /// the database copy.
        /// </summary>
        private readonly string _file = Path.GetTempFileName();
        private readonly List<TrafficForm> _forms = new List<TrafficForm>();
        /// <summary>
        /// Stays null until the receiver sees its first datagram; Capture waits for it.
        /// </summary>
        private NetFlowCollector _collector;

        public TrafficFormTests()
        {
            // Sizes are asserted as text such as "4.88 KB", so formatting must not depend on the
            // machine's culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Settings.Default.FirstTimeLaunch = false;
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(folder, "netflow.mdb"), _file, true);
            // Loading the CSV into the store is what lets ports show as "http (80)" rather than a
            // bare number such as "8081".
            using (var store = new AccessNetFlowDataStore(_file))
                store.ServicePortsDAL.AddServices(new ServiceRegistry(Path.Combine(folder, "ServicePorts.csv")).Data);
            // Binding to port 0 lets the system choose a free port, which is released again before
            // the receiver starts listening on it.
            using (var client = new UdpClient(0))
                _receiver.Port = ((IPEndPoint)client.Client.LocalEndPoint).Port;
            _receiver.CollectorDetected += (s, e) => _collector = e.Collector;
            _receiver.Start();
        }

        public void Dispose()
        {
            // Every form opened through Show is listed, so forms are disposed even when an
            // assertion fails partway through a test.
            _forms.ForEach(form => form.Dispose());
            _receiver.Stop();
            File.Delete(_file);
        }

        [Fact]
        public void ACaptureShowsItsTopItemsInBothPanesUntilStopped()
        {
            TrafficForm form = Capture();
            int stopped = 0;
            _collector.CaptureStopped += (s, e) => stopped++;
            SendTraffic();
            Select(form, NetFlowDataCategory.Applications);
            // Inbound pane: 5000 bytes on port 80 is 5000/1024 ≈ 4.88 KB, 2000 bytes is 1.95 KB,
            // and 1000 bytes stays below 1024 so it is shown in bytes.
            AssertShown(form, 0, "http (80)|4.88 KB", "domain (53)|1.95 KB", "8081|1000 B");
            AssertShown(form, 1, "http (80)|700 B", "ssh (22)|300 B");
            ((TreeView)form.CategoryView).SelectedNode = ((CategoryPaneView)form.CategoryView).GetTopLevelNode(NetFlowDataCategory.Applications).Nodes[0];
            // With the first child under Applications selected, rows gain a protocol column and
            // the UDP row for domain no longer appears.
            AssertShown(form, 0, "http (80)|TCP|4.88 KB", "8081|TCP|1000 B");
            Select(form, NetFlowDataCategory.Endpoints);
            AssertShown(form, 1, "10.0.0.1|1000 B", "10.0.0.2|700 B", "10.0.0.5|300 B");
            Select(form, NetFlowDataCategory.Protocols);
            // TCP totals are taken over the inbound flows only, so ssh and the 700-byte http flow,
            // which are outbound, are not counted.
            AssertShown(form, 0, "TCP|5.86 KB", "UDP|1.95 KB");
            Select(form, NetFlowDataCategory.Conversations);
            AssertShown(form, 1, "10.0.0.1|40000|10.0.0.2|http (80)|TCP|700 B", "10.0.0.1|40003|10.0.0.5|ssh (22)|TCP|300 B");

            // Stopping raises CaptureStopped once and swaps the toolbars, while rows already
            // captured stay on screen.
            Click(form, "Stop Analysis");
            Assert.Equal(1, stopped);
            UltraToolbarsManager toolbars = Get<UltraToolbarsManager>(form, "ToolbarsManager");
            Assert.False(toolbars.Tools["Stop Analysis"].SharedProps.Visible);
            Assert.True(toolbars.Toolbars["Browse"].Visible);
            AssertShown(form, 1, "10.0.0.1|40000|10.0.0.2|http (80)|TCP|700 B", "10.0.0.1|40003|10.0.0.5|ssh (22)|TCP|300 B");
        }

        [Fact]
        public void UnitsPeriodAndTopNChangeThePanes()
        {
            TrafficForm form = Capture();
            SendTraffic();
            // A 9000-byte https flow that ended 20 minutes (1,200,000 ms) before the export.
            Send(Flow("10.0.0.6", 443, "10.0.0.1", 40004, 6, 9000, Nic, 5, 20 * 60000));
            Select(form, NetFlowDataCategory.Applications);
            // A 30-minute period includes the 20-minute-old flow, which shows as 9000/1024 ≈ 8.79
            // KB at the top of the list.
            form.DisplayPeriod = 30;
            AssertShown(form, 0, "https (443)|8.79 KB", "http (80)|4.88 KB", "domain (53)|1.95 KB", "8081|1000 B");
            form.DisplayLimit = 2;
            AssertShown(form, 0, "https (443)|8.79 KB", "http (80)|4.88 KB");
            // At 15 minutes the https flow falls outside the period, and the limit of 2 now keeps
            // http and domain.
            form.DisplayPeriod = 15;
            AssertShown(form, 0, "http (80)|4.88 KB", "domain (53)|1.95 KB");
            form.DisplayUnits = UnitType.Megabits;
            // A unit change is pushed to every traffic view, not only the visible one.
            Assert.All(form.TrafficViews, view => Assert.Equal(UnitType.Megabits, view.UnitDisplay));
        }

        [Fact]
        public void AReportTheClipboardAndASavedChartHoldTheShownData()
        {
            TrafficForm form = Capture();
            SendTraffic();
            Select(form, NetFlowDataCategory.Applications);
            AssertShown(form, 1, "http (80)|700 B", "ssh (22)|300 B");
            string report = Path.GetTempFileName();
            // The report holds both panes' rows for the selected category: domain from the inbound
            // pane and ssh from the outbound pane.
            new ReportGenerator(form) { Title = "Traffic of router" }.ExportTo(report);
            string html = File.ReadAllText(report);
            File.Delete(report);
            Assert.Contains("<h1>Traffic of router</h1>", html);
            Assert.Contains("<p>Applications</p>", html);
            Assert.Contains("<tr><td>domain (53)</td><td>1.95 KB</td></tr>", html);
            Assert.Contains("<tr><td>ssh (22)</td><td>300 B</td></tr>", html);
            Assert.Equal(2, Regex.Matches(html, "<img src=\"data:image/png;base64,[A-Za-z0-9+/=]+\">").Count);

            Clipboard.Clear();
            // Armed before Copy because Click runs the handler synchronously, and the chart
            // selection dialog then blocks until this callback closes it.
            When<ChartSelectionForm>(dialog =>
            {
                Get<RadioButton>(dialog, "OutboundRadioButton").Checked = true;
                dialog.DialogResult = DialogResult.OK;
            });
            Click(form, "Copy");
            Assert.True(Clipboard.ContainsImage());

            string chart = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            When<ChartSelectionForm>(dialog => dialog.DialogResult = DialogResult.OK);
            // The title filter matters because every window is a Form, and without it the visible
            // TrafficForm itself would match.
            When<Form>(dialog =>
            {
                List<Control> controls = All(dialog).ToList();
                // One box is a fixed drop-down list and the other is editable: the list gets its
                // third entry and the editable box gets the target path.
                controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDownList).SelectedIndex = 2;
                controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = chart;
                controls.OfType<Button>().First(button => button.Text == "Save").PerformClick();
            }, "Save As");
            Click(form, "Save Chart");
            using (Image image = Image.FromFile(chart))
                Assert.Equal(ImageFormat.Png, image.RawFormat);
            File.Delete(chart);
        }

        [Fact]
        public void AMappingRenamesAnApplication()
        {
            TrafficForm form = Capture();
            // WaitFor never calls RefreshViews, so the tree has to fill through the form's own
            // refresh, which is set to 1 here.
            form.RefreshRate = 1;
            SendTraffic();
            var tree = (CategoryPaneView)form.CategoryView;
            TreeNode node = null;
            // The found node is captured by the closure, so the test can check later that the
            // mapping renamed this same node.
            WaitFor(() => (node = Find(tree.GetTopLevelNode(NetFlowDataCategory.Applications), "8081")) != null);
            ((TreeView)tree).SelectedNode = node;
            When<ApplicationMappingShortForm>(dialog =>
            {
                Get<TextBox>(dialog, "NameTextBox").Text = "webcache";
                dialog.DialogResult = DialogResult.OK;
            });
            Click(form, "Map port...");
            Assert.Equal("webcache (8081)", node.Text);
            // The mapping is stored under port 8081 with protocol 6 (TCP), and a new registry read
            // from the store returns it.
            Assert.Equal("webcache", new ServiceRegistry(form.NetFlowDataStore).Data.FindByPortProtocol(8081, 6).ServiceName);
            Select(form, NetFlowDataCategory.Applications);
            AssertShown(form, 0, "http (80)|4.88 KB", "domain (53)|1.95 KB", "webcache (8081)|1000 B");
        }

        [Fact]
        public void ASavedCaptureOpensOnItsOwnTimesAndQueriesTheChosenWindow()
        {
            var first = new DateTime(2024, 1, 1, 12, 0, 0);
            // Records are written straight to the file, 300 ms and 10 minutes 800 ms after the
            // first whole second, with no receiver involved.
            using (var store = new AccessNetFlowDataStore(_file))
                store.AddFlows(Nic, TrafficDirection.In, new[] { Record(first.AddMilliseconds(300), 80, 5000), Record(first.AddMinutes(10).AddMilliseconds(800), 22, 300) });
            TrafficForm form = Show(new FileNetFlowView(new AccessNetFlowDataStore(_file)));
            UltraToolbarsManager toolbars = Get<UltraToolbarsManager>(form, "ToolbarsManager");
            Assert.True(toolbars.Toolbars["Browse"].Visible);
            Assert.False(toolbars.Tools["Period"].SharedProps.Visible);
            // MinTime is cut down to the whole second: 12:00:00.300 becomes 12:00:00.
            Assert.Equal(first, form.MinTime);
            // MaxTime is rounded up to the next whole second: 12:10:00.800 becomes 12:10:01.
            Assert.Equal(first.AddMinutes(10).AddSeconds(1), form.MaxTime);
            Get<DateTimePicker>(form, "_startTimeEditor").Value = first.AddSeconds(-1);
            // Moving the start editor before the first record does not change MinTime.
            Assert.Equal(first, form.MinTime);
            Select(form, NetFlowDataCategory.Applications);
            Assert.Equal(new[] { "http (80)|4.88 KB", "ssh (22)|300 B" }, Rows(form.TrafficViews[0]));
            Get<DateTimePicker>(form, "_endTimeEditor").Value = first.AddMinutes(5);
            // A window that ends at 12:05 leaves out the ssh record at 12:10; no RefreshViews call
            // is needed, so changing the editor re-queries at once.
            Assert.Equal(new[] { "http (80)|4.88 KB" }, Rows(form.TrafficViews[0]));
        }

        [Fact]
        public void TheViewTogglesHidePanesAndClosingEndsTheCapture()
        {
            TrafficForm form = Capture();
            int stopped = 0;
            _collector.CaptureStopped += (s, e) => stopped++;
            UltraToolbarsManager toolbars = Get<UltraToolbarsManager>(form, "ToolbarsManager");
            var inbound = (StateButtonTool)toolbars.Tools["Inbound Traffic"];
            var panes = Get<SplitContainer>(form, "trafficControlsSplitter");
            inbound.Checked = false;
            Assert.True(panes.Panel1Collapsed);
            // While the inbound pane is hidden, the outbound toggle is disabled.
            Assert.False(toolbars.Tools["Outbound Traffic"].SharedProps.Enabled);
            Assert.Equal(Strings.ShowInboundTraffic, inbound.SharedProps.Caption);
            inbound.Checked = true;
            Assert.False(panes.Panel1Collapsed);
            Assert.True(toolbars.Tools["Outbound Traffic"].SharedProps.Enabled);
            ((StateButtonTool)toolbars.Tools["Views"]).Checked = false;
            Assert.True(Get<SplitContainer>(form, "viewsTrafficSplitter").Panel1Collapsed);
            ((StateButtonTool)toolbars.Tools["Views"]).Checked = true;

            // Closing the form also stops the capture, removes the form from the open list and
            // brings the configuration window back into view.
            form.Close();
            Assert.Equal(1, stopped);
            Assert.DoesNotContain(form, TrafficForm.TrafficForms);
            Assert.True(ConfigurationForm.Instance.Visible);
        }

        private TrafficForm Capture()
        {
            // A 1-byte warm-up flow sent before any view exists, so the receiver detects the
            // collector; the rows asserted later never include it.
            Send(Flow("10.0.0.9", 1, "10.0.0.8", 1, 6, 1, Nic, 9));
            WaitFor(() => _collector != null);
            ConfigurationForm.Instance.FileInput = _file;
            var nic = new NetworkInterfaceInfo(new NetworkDevice("router", "127.0.0.1", new VendorInfo()), Nic, "Interface 3");
            TrafficForm form = Show(new CaptureNetFlowView(new AccessNetFlowDataStore(_file), nic, _collector));
            // A limit of 10 fits every row sent, and a 10-minute period covers flows that ended
            // one second before export.
            form.DisplayLimit = 10;
            form.DisplayPeriod = 10;
            return form;
        }

        private TrafficForm Show(INetFlowViewStrategy strategy)
        {
            var form = new TrafficForm(strategy);
            _forms.Add(form);
            form.Show();
            // Runs pending messages so loading and first layout finish before the test reads
            // controls.
            Application.DoEvents();
            return form;
        }

        private void SendTraffic()
        {
            // The first three flows enter on Nic and leave on interface 5 (inbound); the last two
            // enter on 5 and leave on Nic (outbound).
            Send(Flow("10.0.0.2", 80, "10.0.0.1", 40000, 6, 5000, Nic, 5),
                 Flow("10.0.0.3", 53, "10.0.0.1", 40001, 17, 2000, Nic, 5),
                 Flow("10.0.0.4", 8081, "10.0.0.1", 40002, 6, 1000, Nic, 5),
                 Flow("10.0.0.1", 40000, "10.0.0.2", 80, 6, 700, 5, Nic),
                 Flow("10.0.0.1", 40003, "10.0.0.5", 22, 6, 300, 5, Nic));
        }

        private static void Select(TrafficForm form, NetFlowDataCategory category)
        {
            var tree = (CategoryPaneView)form.CategoryView;
            ((TreeView)tree).SelectedNode = tree.GetTopLevelNode(category);
        }

        private static TreeNode Find(TreeNode parent, string text)
        {
            // Depth-first search that returns the first node at any depth whose text matches, or
            // null; the lazy Select stops at the first hit.
            return parent.Nodes.Cast<TreeNode>().Select(node => node.Text == text ? node : Find(node, text)).FirstOrDefault(node => node != null);
        }

        /// <summary>
        /// Queries again until the pane shows the rows (flows reach the capture file a moment
        /// after they are sent).
        /// </summary>
        private static void AssertShown(TrafficForm form, int pane, params string[] rows)
        {
            List<string> shown = null;
            // Polls until the rows match or WaitFor gives up; the Assert then reports the last
            // rows read.
            WaitFor(() =>
            {
                form.RefreshViews();
                shown = Rows(form.TrafficViews[pane]);
                return shown.SequenceEqual(rows);
            });
            Assert.Equal(rows, shown);
        }

        private static List<string> Rows(ITrafficControlView view)
        {
            // The first row the enumerator yields is skipped, and each remaining row joins its
            // display texts with "|" in the form the tests expect.
            return view.GetGridEnumerator().Skip(1).Select(row => string.Join("|", row.Cells.Select(cell => cell.DisplayText))).ToList();
        }

        private static void Click(TrafficForm form, string key)
        {
            ToolBase tool = Get<UltraToolbarsManager>(form, "ToolbarsManager").Tools[key];
            // Calls the private toolbar handler with a null sender, as a real click would; any
            // modal dialog it opens blocks until a When callback closes it.
            typeof(TrafficForm).GetMethod("Toolbar_ToolClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                               .Invoke(form, new object[] { null, new ToolClickEventArgs(tool) });
        }

        /// <summary>
        /// Acts on the next dialog of type T once it shows.
        /// </summary>
        private static void When<T>(Action<T> act, string title = null) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, including inside a modal dialog's
            // message loop, which is what lets it reach the dialog.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (title == null || f.Text == title));
                if (dialog != null)
                {
                    // Disposed before acting, so a later tick cannot run the action a second time
                    // while the action itself pumps messages.
                    timer.Dispose();
                    act(dialog);
                }
            };
            timer.Start();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Returns every descendant control, each parent before its children, without the root
            // control.
            return parent.Controls.Cast<Control>().SelectMany(control => new[] { control }.Concat(All(control)));
        }

        private static T Get<T>(object owner, string field)
        {
            // Reads a private instance field by name; GetField returns null for an unknown name,
            // so a misspelled name fails with a NullReferenceException.
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void WaitFor(Func<bool> done)
        {
            // At most 100 polls 50 ms apart (about 5 s); it pumps messages between polls and
            // returns quietly on timeout.
            for (int i = 0; i < 100 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        private static NetFlowRecord Record(DateTime time, int port, long bytes)
        {
            return new NetFlowRecord
            {
                Time = time, SourceAddress = IPAddress.Parse("10.0.0.2"), SourcePort = port,
                DestAddress = IPAddress.Parse("10.0.0.1"), DestPort = 40000, Protocol = 6, Bytes = bytes, Packets = 1
            };
        }

        /// <summary>
        /// A NetFlow v5 record of a flow that ended ageMs before the export.
        /// </summary>
        private static byte[] Flow(string source, int sourcePort, string dest, int destPort, byte protocol, uint bytes,
                                   ushort input, ushort output, uint ageMs = 1000)
        {
            // Fields follow the 48-byte v5 record layout, big-endian; next hop, flags, TOS and AS
            // fields stay zero.
            byte[] record = new byte[48];
            IPAddress.Parse(source).GetAddressBytes().CopyTo(record, 0);
            IPAddress.Parse(dest).GetAddressBytes().CopyTo(record, 4);
            Put(record, 12, input, 2);
            Put(record, 14, output, 2);
            Put(record, 16, 1, 4);
            Put(record, 20, bytes, 4);
            // Start and end uptimes are both the header's uptime minus ageMs, e.g. 3,600,000 −
            // 1000 = 3,599,000 for the default age.
            Put(record, 24, 3600000 - ageMs, 4);
            Put(record, 28, 3600000 - ageMs, 4);
            Put(record, 32, (uint)sourcePort, 2);
            Put(record, 34, (uint)destPort, 2);
            record[38] = protocol;
            return record;
        }

        private void Send(params byte[][] records)
        {
            byte[] header = new byte[24];
            // The 24-byte v5 header holds the version and record count, then an exporter uptime of
            // 3,600,000 ms that the record times are measured against.
            Put(header, 0, 5, 2);
            Put(header, 2, (uint)records.Length, 2);
            Put(header, 4, 3600000, 4);
            byte[] datagram = header.Concat(records.SelectMany(r => r)).ToArray();
            using (var client = new UdpClient())
                client.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, _receiver.Port));
        }

        private static void Put(byte[] data, int offset, uint value, int length)
        {
            // Writes the lowest byte last (network order) and drops bits beyond length:
            // Put(header, 0, 5, 2) gives 00 05.
            for (int i = length - 1; i >= 0; i--, value >>= 8)
                data[offset + i] = (byte)value;
        }
    }
}
