using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ValteMex.NetFlow.Core;
using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Shows a saved capture file: the date editors start at the file's first and last flow, and
    /// the views query the window they choose.
    /// </summary>
    public class FileNetFlowView : INetFlowViewStrategy
    {
        private readonly INetFlowDataStore _store;
        private readonly int _interfaceIndex;

        /// <summary>
        /// Shows the first interface stored in the file.
        /// </summary>
        public FileNetFlowView(INetFlowDataStore store)
            : this(store, store.GetInterfaceIndexes().FirstOrDefault())
        {
        }

        protected FileNetFlowView(INetFlowDataStore store, int interfaceIndex)
        {
            _store = store;
            _interfaceIndex = interfaceIndex;
        }

        public INetFlowDataStore NetFlowDataStore
        {
            get { return _store; }
        }

        public int InterfaceIndex
        {
            get { return _interfaceIndex; }
        }

        public virtual DateTime StartTime
        {
            get { return View.MinTime; }
        }

        public virtual DateTime EndTime
        {
            get { return View.MaxTime; }
        }

        public INetFlowView NetFlowView
        {
            set
            {
                View = value;
                View.ToolValueChanged += View_ToolValueChanged;
                Start();
            }
        }

        protected INetFlowView View { get; private set; }

        protected virtual void Start()
        {
            ShowFile();
        }

        protected void ShowFile()
        {
            View.DisplayDateControls(true);
            View.DisplayCaptureControls(false);
            DateTime first, last;
            if (_store.GetTimeRange(out first, out last))
            {
                // The pickers step whole seconds: the window starts at the second of the first flow
                // and, as it leaves out its end, ends at the second after the last flow.
                View.MinTime = first.AddTicks(-(first.Ticks % TimeSpan.TicksPerSecond));
                View.MaxTime = last.AddTicks(-(last.Ticks % TimeSpan.TicksPerSecond)).AddSeconds(1);
            }
            View.SetStatusBarText("InterfaceName", "Interface " + _interfaceIndex);
            RefreshViews();
        }

        protected virtual void View_ToolValueChanged(object sender, ToolEventArgs e)
        {
            if (e.ToolKey == "StartTime" || e.ToolKey == "EndTime")
                RefreshViews();
        }

        /// <summary>
        /// Queries the views again and lists the TCP and UDP applications of the window, in
        /// both directions, under the Applications view.
        /// </summary>
        protected void RefreshViews()
        {
            View.RefreshViews();
            INetFlowQueryService query = _store.GetQueryService();
            query.InterfaceIndex = _interfaceIndex;
            var services = new List<ServiceInfo>();
            foreach (TrafficDirection direction in new[] { TrafficDirection.In, TrafficDirection.Out })
            {
                query.TrafficDirection = direction;
                foreach (Protocol protocol in new[] { Protocol.TCP, Protocol.UDP })
                {
                    DataTable chartData, gridData;
                    query.GetData(NetFlowDataCategory.Protocols, (byte)protocol, View.DisplayLimit, StartTime, EndTime, out chartData, out gridData);
                    foreach (DataRow row in gridData.Rows)
                        services.Add(new ServiceInfo(Convert.ToInt32(row["Application"]), protocol, null));
                }
            }
            View.CategoryView.AddApplications(services);
        }

        /// <summary>
        /// The window disposes the data store itself.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
