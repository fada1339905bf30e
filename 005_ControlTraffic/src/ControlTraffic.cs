using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ValteMex.Common.Utility;

namespace ControlTraffic
{
    /// <summary>
    /// A traffic pane: a header with an icon, a title and a close button, over a chart and a grid
    /// of the same traffic that share a movable splitter. Byte values follow UnitDisplay: the
    /// chart's value axis always, the grid's UnitColumn when set. Display filters stay by column
    /// name and apply to each new grid layout.
    /// </summary>
    public partial class ControlTraffic : UserControl, ITrafficControlView
    {
        #region Fields
        private readonly Dictionary<string, EditorDataFilter> _filters = new Dictionary<string, EditorDataFilter>();
        private readonly BytesEditorDataFilter _bytesFilter = new BytesEditorDataFilter(UnitType.Bytes);
        private readonly EditorWithText _unitEditor = new EditorWithText();
        private string _unitColumn;
        private DataTable _chartData;
        private DataTable _gridData;
        private int _suspended;
        #endregion

        public ControlTraffic()
        {
            InitializeComponent();
            _unitEditor.DataFilter = _bytesFilter;
            _chart.Axis.Y.Labels.Filter = new TrafficAxisLabelFilter(_chart.Axis.Y.Labels, _bytesFilter).GetDisplayText;
            _chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.FilteredText;
        }

        #region Events
        public event EventHandler CloseButtonClicked;

        /// <summary>
        /// Raised with the chart's series labels on each new chart data; labels a handler adds replace them in order.
        /// </summary>
        public event EventHandler<GetColumnLabelsEventArgs> GetColumnLabels;
        #endregion

        #region Properties
        public string Title
        {
            get { return _titleLabel.Text; }
            set { _titleLabel.Text = value; }
        }

        public string ChartTitle
        {
            get { return _chart.TitleTop.Text; }
            set { _chart.TitleTop.Text = value; }
        }

        public Image IconImage
        {
            get { return _iconBox.Image; }
            set { _iconBox.Image = value; }
        }

        public bool CloseButtonVisible
        {
            get { return _closeButton.Visible; }
            set { _closeButton.Visible = value; }
        }

        /// <summary>
        /// The chart's height, as the inner SplitContainer takes it: a distance past either end is
        /// moved to the nearest one allowed, and InvalidOperationException comes when there is none.
        /// </summary>
        public int SplitterDistance
        {
            get { return _splitContainer.SplitterDistance; }
            set { _splitContainer.SplitterDistance = value; }
        }

        /// <summary>
        /// True while the chart or the grid has the focus.
        /// </summary>
        public new bool Focused
        {
            get { return _chart.ContainsFocus || _grid.ContainsFocus; }
        }

        public string UnitColumn
        {
            get { return _unitColumn; }
            set
            {
                _unitColumn = value;
                ApplyEditors();
            }
        }

        public UnitType UnitDisplay
        {
            get { return _bytesFilter.Units; }
            set
            {
                _bytesFilter.Units = value;
                ApplyEditors();
            }
        }
        #endregion

        #region Display filters
        public void SetDisplayFilter(string columnName, IDisplayDataFilter filter)
        {
            _filters[columnName] = new EditorDataFilter(filter);
            ApplyEditors();
        }

        public void RemoveDisplayFilter(string columnName)
        {
            _filters.Remove(columnName);
            ApplyEditors();
        }

        public void ClearDisplayFilters()
        {
            _filters.Clear();
            ApplyEditors();
        }

        public void SetLegendFilter(ILabelFilter<string> filter)
        {
            _chart.Legend.Filter = filter.GetDisplayText;
        }

        public void ClearLegendFilter()
        {
            _chart.Legend.Filter = null;
        }

        private void ApplyEditors()
        {
            foreach (UltraGridColumn column in _grid.DisplayLayout.Bands.SelectMany(b => b.Columns))
            {
                EditorDataFilter filter;
                if (column.Key == _unitColumn)
                {
                    column.Editor = _unitEditor;
                }
                else if (_filters.TryGetValue(column.Key, out filter))
                {
                    filter.ApplyTo(column);
                }
                else
                {
                    column.Editor = null;
                }
            }
        }
        #endregion

        #region Data
        public void SuspendDataBinding()
        {
            _suspended++;
        }

        public void ResumeDataBinding()
        {
            if (--_suspended == 0)
            {
                Bind();
            }
        }

        public void Clear()
        {
            SetData(null, null);
        }

        public void SetData(DataTable chartData, DataTable gridData)
        {
            _chartData = chartData;
            _gridData = gridData;
            if (_suspended == 0)
            {
                Bind();
            }
        }

        /// <summary>
        /// The chart's first column names its rows (the time slots); each other column is one series.
        /// </summary>
        private void Bind()
        {
            if (_chartData != null)
            {
                List<DataColumn> series = _chartData.Columns.Cast<DataColumn>().Skip(1).ToList();
                var args = new GetColumnLabelsEventArgs(series.Select(c => c.Caption).ToArray());
                GetColumnLabels?.Invoke(this, args);
                for (int i = 0; i < args.NewLabels.Count && i < series.Count; i++)
                {
                    series[i].Caption = args.NewLabels[i];
                }
            }
            _chart.DataSource = _chartData;
            _grid.DataSource = _gridData;
        }

        private void Grid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ApplyEditors();
        }
        #endregion

        #region Output
        public void DoCopy()
        {
            _chart.CopyToClipboard();
        }

        public Image GetChartImage(Size size)
        {
            return _chart.GetImage(size);
        }

        public void SaveChartImage(string path, ImageFormat format)
        {
            _chart.SaveTo(path, format);
        }

        public void SaveChartImage(string filePath, RenderingType renderingType)
        {
            _chart.SaveTo(filePath, renderingType);
        }

        public void PrintGraph(PrinterSettings settings)
        {
            _chart.Print(settings);
        }

        public IEnumerable<RowItem> GetGridEnumerator()
        {
            return new UltraGridEnumerator(_grid);
        }
        #endregion

        private void CloseButton_Click(object sender, EventArgs e)
        {
            CloseButtonClicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
