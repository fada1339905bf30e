using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ControlTraffic;
using ValteMex.Common.Utility;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// A live capture: captures the interface's flows into the data store and shows the last
    /// DisplayPeriod minutes, refreshed every RefreshRate seconds. Stop Analysis ends the capture
    /// and leaves the window showing the file; closing the window ends it too.
    /// </summary>
    public class CaptureNetFlowView : FileNetFlowView
    {
        private readonly NetworkInterfaceInfo _nic;
        private readonly NetFlowCollector _collector;
        private readonly string _file;
        private readonly Timer _timer = new Timer();
        private readonly BytesEditorDataFilter _rateFilter = new BytesEditorDataFilter(UnitType.Bits) { AutoScale = true, MeasurementType = MeasurementType.SNMP };
        private bool _capturing;
        private DateTime _captureStart;
        private long _startLength;

        public CaptureNetFlowView(INetFlowDataStore store, NetworkInterfaceInfo nic, NetFlowCollector collector)
            : base(store, nic.SnmpIndex)
        {
            _nic = nic;
            _collector = collector;
            // The main window hands over the capture file's path in its file box.
            _file = ConfigurationForm.Instance.FileInput;
            _timer.Tick += Timer_Tick;
        }

        public override DateTime StartTime
        {
            get { return _capturing ? EndTime.AddMinutes(-View.DisplayPeriod) : base.StartTime; }
        }

        public override DateTime EndTime
        {
            get { return _capturing ? DateTime.Now : base.EndTime; }
        }

        protected override void Start()
        {
            View.ToolClicked += View_ToolClicked;
            View.Closing += View_Closing;
            View.DisplayDateControls(false);
            View.DisplayCaptureControls(true);
            View.SetStatusBarText("InterfaceName", _nic.DeviceName + " - " + _nic.InterfaceName);
            _collector.StartCapture(_nic.SnmpIndex, NetFlowDataStore);
            _capturing = true;
            _captureStart = DateTime.Now;
            _startLength = new FileInfo(_file).Length;
            _timer.Interval = View.RefreshRate * 1000;
            _timer.Start();
            UpdateStatus();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            RefreshViews();
            UpdateStatus();
        }

        /// <summary>
        /// Traffic rates as the main window measures them, the share of the capture drive still
        /// free, and the time until the capture fills it at its rate so far.
        /// </summary>
        private void UpdateStatus()
        {
            View.SetStatusBarText("TrafficIn", _rateFilter.Convert(_nic.InTraffic));
            View.SetStatusBarText("TrafficOut", _rateFilter.Convert(_nic.OutTraffic));
            var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(_file)));
            View.SetStatusBarText("StorageSpace", string.Format(CultureInfo.CurrentCulture, "{0} %", drive.AvailableFreeSpace * 100 / drive.TotalSize));
            double rate = (new FileInfo(_file).Length - _startLength) / (DateTime.Now - _captureStart).TotalSeconds;
            double seconds = drive.AvailableFreeSpace / rate;
            View.SetStatusBarText("TimeRemaining", rate > 0 ? string.Format(CultureInfo.CurrentCulture, "{0} m {1} sec", (long)(seconds / 60), (long)(seconds % 60)) : string.Empty);
        }

        protected override void View_ToolValueChanged(object sender, ToolEventArgs e)
        {
            if (e.ToolKey == "Refresh rate")
                _timer.Interval = View.RefreshRate * 1000;
            else
                base.View_ToolValueChanged(sender, e);
        }

        private void View_ToolClicked(object sender, ToolEventArgs e)
        {
            if (e.ToolKey == "Stop Analysis" && _capturing)
            {
                StopCapture();
                ShowFile();
            }
        }

        private void View_Closing(object sender, CancelEventArgs e)
        {
            if (!e.Cancel)
                StopCapture();
        }

        private void StopCapture()
        {
            _timer.Stop();
            if (_capturing)
                _collector.StopCapture();
            _capturing = false;
        }

        public override void Dispose()
        {
            StopCapture();
            _timer.Dispose();
        }
    }
}
