// Stand-in for the Infragistics chart (Infragistics.UltraChart): a plain column chart of a DataTable drawn with System.Drawing.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Shared.Styles
{
    public enum AxisItemLabelFormat { DataValue, FilteredText }
    public enum RenderingType { Png, Jpeg, Gif }
}

namespace Infragistics.UltraChart.Resources.Appearance
{
    /// <summary>
    /// The labels of an axis: the values themselves, or under FilteredText the text the Filter
    /// gives for each value. Setting either redraws the chart.
    /// </summary>
    public class AxisLabelAppearance
    {
        private AxisItemLabelFormat _itemFormat;
        private Func<double, object, string> _filter;
        internal event Action Changed;

        public AxisItemLabelFormat ItemFormat
        {
            get { return _itemFormat; }
            set { _itemFormat = value; Changed?.Invoke(); }
        }

        public Func<double, object, string> Filter
        {
            get { return _filter; }
            set { _filter = value; Changed?.Invoke(); }
        }

        internal string GetText(double value)
        {
            return _itemFormat == AxisItemLabelFormat.FilteredText && _filter != null ? _filter(value, null) : value.ToString("N0");
        }
    }

    public class AxisAppearance
    {

        public AxisLabelAppearance Labels { get; } = new AxisLabelAppearance();
    }

    public class ChartAxes
    {

        public AxisAppearance Y { get; } = new AxisAppearance();
    }

    /// <summary>
    /// The legend: one entry a data row (a column when drawn over time, with no row), its text
    /// passed through Filter (text, data row) when set.
    /// </summary>
    public class LegendAppearance
    {
        private bool _visible = true;
        private Func<string, object, string> _filter;
        internal event Action Changed;

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Changed?.Invoke(); }
        }

        public Func<string, object, string> Filter
        {
            get { return _filter; }
            set { _filter = value; Changed?.Invoke(); }
        }
    }

    public class TitleAppearance
    {
        private string _text;
        internal event Action Changed;

        public string Text
        {
            get { return _text; }
            set { _text = value; Changed?.Invoke(); }
        }
    }
}

namespace Infragistics.Win.UltraWinChart
{
    /// <summary>
    /// Draws its DataSource, a DataTable, as columns: one group a row, one column a numeric data
    /// column, coloured by row. The first text column names the rows in the legend, and the value
    /// axis is labelled through Axis.Y.Labels. A table whose rows are named by a DateTime column is
    /// drawn over time instead: one line a numeric column, named in the legend by its caption. The
    /// same drawing goes to images, the printer and the clipboard.
    /// </summary>
    public class UltraChart : Control
    {
        private static readonly Color[] Palette =
        {
            Color.SteelBlue, Color.DarkOrange, Color.ForestGreen, Color.Firebrick, Color.MediumPurple,
            Color.SaddleBrown, Color.HotPink, Color.Gray, Color.Olive, Color.DarkCyan,
        };
        private readonly ChartAxes _axis = new ChartAxes();
        private readonly LegendAppearance _legend = new LegendAppearance();
        private readonly TitleAppearance _titleTop = new TitleAppearance();
        private DataTable _dataSource;

        public UltraChart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            TabStop = true;
            _axis.Y.Labels.Changed += Invalidate;
            _legend.Changed += Invalidate;
            _titleTop.Changed += Invalidate;
        }

        public ChartAxes Axis => _axis;
        public LegendAppearance Legend => _legend;
        public TitleAppearance TitleTop => _titleTop;

        /// <summary>
        /// Only a DataTable is taken here, while UltraChart's DataSource is typed as object and
        /// accepts other data sources too.
        /// </summary>
        public DataTable DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; Invalidate(); }
        }

        public Image GetImage(Size size)
        {
            var image = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            using (Graphics graphics = Graphics.FromImage(image))
            {
                Draw(graphics, new Rectangle(Point.Empty, image.Size));
            }
            return image;
        }

        public void SaveTo(string path, ImageFormat format)
        {
            using (Image image = GetImage(ClientSize.IsEmpty ? new Size(640, 400) : ClientSize))
            {
                image.Save(path, format);
            }
        }

        public void SaveTo(string path, RenderingType renderingType)
        {
            SaveTo(path, renderingType == RenderingType.Jpeg ? ImageFormat.Jpeg : renderingType == RenderingType.Gif ? ImageFormat.Gif : ImageFormat.Png);
        }

        public void Print(PrinterSettings settings)
        {
            using (var document = new PrintDocument { PrinterSettings = settings })
            {
                document.PrintPage += (sender, e) => Draw(e.Graphics, e.MarginBounds);
                document.Print();
            }
        }

        public void CopyToClipboard()
        {
            Clipboard.SetImage(GetImage(ClientSize));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientRectangle);
        }

        private void Draw(Graphics graphics, Rectangle bounds)
        {
            using (var back = new SolidBrush(BackColor))
            {
                graphics.FillRectangle(back, bounds);
            }
            bounds.Inflate(-6, -6);
            if (!string.IsNullOrEmpty(_titleTop.Text))
            {
                using (var bold = new Font(Font, FontStyle.Bold))
                {
                    int height = TextRenderer.MeasureText(_titleTop.Text, bold).Height;
                    TextRenderer.DrawText(graphics, _titleTop.Text, bold, new Rectangle(bounds.X, bounds.Y, bounds.Width, height), ForeColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
                    bounds = Rectangle.FromLTRB(bounds.Left, bounds.Top + height + 4, bounds.Right, bounds.Bottom);
                }
            }
            DataTable table = _dataSource;
            List<DataColumn> valueColumns = table == null ? new List<DataColumn>() : table.Columns.Cast<DataColumn>().Where(IsNumeric).ToList();
            List<DataRow> rows = table == null || valueColumns.Count == 0 ? new List<DataRow>() : table.Rows.Cast<DataRow>().ToList();
            DataColumn labelColumn = table == null ? null : table.Columns.Cast<DataColumn>().FirstOrDefault(c => c.DataType == typeof(string)) ??
                table.Columns.Cast<DataColumn>().FirstOrDefault(c => !IsNumeric(c));
            // The kind of chart is inferred here from the data: a DateTime label column gives
            // lines, and anything else gives columns. UltraChart instead draws whatever its
            // ChartType property selects, and this stub has no such property.
            bool overTime = labelColumn != null && labelColumn.DataType == typeof(DateTime);
            List<string> legend = overTime ? valueColumns.Select(c => LegendText(c.Caption, null)).ToList() :
                rows.Select((r, i) => LegendText(labelColumn == null ? (i + 1).ToString() : Convert.ToString(r[labelColumn]), r)).ToList();
            if (_legend.Visible && rows.Count > 0)
            {
                bounds = DrawLegend(graphics, bounds, legend);
            }
            double max = rows.SelectMany(r => valueColumns.Select(c => ValueOf(r, c))).DefaultIfEmpty(0).Max();
            double step = NiceStep(max > 0 ? max / 5 : 1);
            int steps = Math.Max(1, (int)Math.Ceiling(max / step));
            string[] labels = Enumerable.Range(0, steps + 1).Select(i => _axis.Y.Labels.GetText(i * step)).ToArray();
            int labelWidth = labels.Max(l => TextRenderer.MeasureText(l, Font).Width);
            int textHeight = Font.Height;
            var plot = Rectangle.FromLTRB(bounds.Left + labelWidth + 6, bounds.Top + textHeight / 2, bounds.Right, bounds.Bottom - textHeight / 2 - (overTime ? textHeight : 0));
            if (plot.Width <= 0 || plot.Height <= 0)
            {
                return;
            }
            for (int i = 0; i <= steps; i++)
            {
                int y = plot.Bottom - plot.Height * i / steps;
                graphics.DrawLine(i == 0 ? Pens.Black : Pens.LightGray, plot.Left, y, plot.Right, y);
                TextRenderer.DrawText(graphics, labels[i], Font, new Rectangle(bounds.Left, y - textHeight / 2, labelWidth, textHeight), ForeColor, TextFormatFlags.Right);
            }
            graphics.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
            double top = steps * step;
            if (overTime)
            {
                for (int j = 0; j < valueColumns.Count; j++)
                {
                    PointF[] points = rows.Select((r, i) => new PointF(plot.Left + plot.Width * (i + 0.5f) / rows.Count,
                        plot.Bottom - (float)(plot.Height * Math.Max(0, ValueOf(r, valueColumns[j])) / top))).ToArray();
                    using (var pen = new Pen(Palette[j % Palette.Length], 2))
                    {
                        if (points.Length > 1)
                        {
                            graphics.DrawLines(pen, points);
                        }
                    }
                }
                if (rows.Count > 0)
                {
                    var times = new Rectangle(plot.Left, plot.Bottom + 2, plot.Width, textHeight);
                    TextRenderer.DrawText(graphics, string.Format("{0:t}", rows[0][labelColumn]), Font, times, ForeColor, TextFormatFlags.Left);
                    TextRenderer.DrawText(graphics, string.Format("{0:t}", rows[rows.Count - 1][labelColumn]), Font, times, ForeColor, TextFormatFlags.Right);
                }
                return;
            }
            for (int i = 0; i < rows.Count; i++)
            {
                float groupWidth = (float)plot.Width / rows.Count;
                float barWidth = groupWidth * 0.8f / valueColumns.Count;
                using (var brush = new SolidBrush(Palette[i % Palette.Length]))
                {
                    for (int j = 0; j < valueColumns.Count; j++)
                    {
                        // Negative values draw as empty columns here, and on the line path they
                        // are drawn at zero. The value axis always starts at zero, whereas a
                        // column chart in UltraChart extends its axis below zero to show such
                        // values.
                        float height = (float)(plot.Height * Math.Max(0, ValueOf(rows[i], valueColumns[j])) / top);
                        graphics.FillRectangle(brush, plot.Left + i * groupWidth + groupWidth * 0.1f + j * barWidth, plot.Bottom - height, barWidth, height);
                    }
                }
            }
        }

        private string LegendText(string text, DataRow row)
        {
            return _legend.Filter == null ? text : _legend.Filter(text, row);
        }

        private Rectangle DrawLegend(Graphics graphics, Rectangle bounds, List<string> texts)
        {
            int width = Math.Min(bounds.Width / 3, texts.Max(t => TextRenderer.MeasureText(t, Font).Width) + 20);
            int lineHeight = Font.Height + 2;
            for (int i = 0; i < texts.Count && (i + 1) * lineHeight <= bounds.Height; i++)
            {
                int y = bounds.Top + i * lineHeight;
                using (var brush = new SolidBrush(Palette[i % Palette.Length]))
                {
                    graphics.FillRectangle(brush, bounds.Right - width, y + 2, 10, 10);
                }
                TextRenderer.DrawText(graphics, texts[i], Font, new Rectangle(bounds.Right - width + 14, y, width - 14, lineHeight), ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
            return Rectangle.FromLTRB(bounds.Left, bounds.Top, bounds.Right - width - 8, bounds.Bottom);
        }

        private static bool IsNumeric(DataColumn column)
        {
            TypeCode code = Type.GetTypeCode(column.DataType);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }

        private static double ValueOf(DataRow row, DataColumn column)
        {
            return row[column] is DBNull ? 0 : Convert.ToDouble(row[column]);
        }

        private static double NiceStep(double raw)
        {
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double fraction = raw / power;
            return (fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10) * power;
        }
    }
}
