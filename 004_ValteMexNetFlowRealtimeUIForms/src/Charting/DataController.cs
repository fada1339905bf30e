using System;
using System.Data;
using ControlTraffic;
using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlowRealtime.UI.Charting
{
    /// <summary>
    /// Runs the query of one direction for the selected view and gives its traffic pane the
    /// chart and grid tables.
    /// </summary>
    public class DataController : IDisposable
    {
        private readonly INetFlowQueryService _query;
        private readonly ITrafficControlView _view;
        private NetFlowDataCategory _category;
        private object _value;
        private int _limit;
        private DateTime _start;
        private DateTime _end;

        public DataController(INetFlowQueryService query, ITrafficControlView view)
        {
            _query = query;
            _view = view;
        }

        /// <summary>
        /// When set, each query ends at the time it runs instead of the end time given.
        /// </summary>
        public bool AppendCurrentTime { get; set; }

        public void SetQueryData(NetFlowDataCategory category, object value, int limit, DateTime start, DateTime end)
        {
            _category = category;
            _value = value;
            _limit = limit;
            _start = start;
            _end = end;
        }

        public void RefreshView()
        {
            if (_category == NetFlowDataCategory.None)
                return;
            DataTable chartData, gridData;
            _query.GetData(_category, _value, _limit, _start, AppendCurrentTime ? DateTime.Now : _end, out chartData, out gridData);
            _view.SetData(chartData, gridData);
        }

        public void ClearView()
        {
            _view.Clear();
        }

        /// <summary>
        /// No query runs after this.
        /// </summary>
        public void Dispose()
        {
            _category = NetFlowDataCategory.None;
        }
    }
}
