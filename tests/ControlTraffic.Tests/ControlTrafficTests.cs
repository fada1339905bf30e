/*
 * Exercises the ControlTraffic pane inside a real, shown form. The tests cover loading chart and
 * grid tables, pausing and resuming binding, relabelling values in a chosen unit, display filters,
 * grid enumeration, focus, image export and the byte-unit formatter. The constructor builds a
 * fresh form and pane for each test, and Dispose tears them down. Rows() reads the pane back
 * through GetGridEnumerator, joining each row's display texts with '|', so its first entry is the
 * header row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ControlTraffic;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinGrid;
using ValteMex.Common.Utility;
using Xunit;
using Pane = ControlTraffic.ControlTraffic;

namespace ControlTraffic.Tests
{
    public class ControlTrafficTests : IDisposable
    {
        /// <summary>
        /// The 500 by 400 client area gives the docked pane a real size, so the grid and chart
        /// images have room to render.
        /// </summary>
        private readonly Form _form = new Form { ClientSize = new Size(500, 400) };
        private readonly Pane _pane = new Pane { Dock = DockStyle.Fill };

        public ControlTrafficTests()
        {
            _form.Controls.Add(_pane);
            // Showing the form creates the window handles that layout and focus need. xUnit builds
            // a new instance for every test, so this runs once per test.
            _form.Show();
        }

        public void Dispose()
        {
            // Disposing the form also disposes the pane held in its Controls.
            _form.Dispose();
        }

        [Fact]
        public void DataIsShownInTheGridAndTheChartUntilCleared()
        {
            // While binding is suspended, SetData takes the tables but the grid keeps only its
            // header row, so Assert.Single sees one entry. ResumeDataBinding then brings in the
            // two data rows.
            _pane.SuspendDataBinding();
            _pane.SetData(Chart(4000), Grid());
            Assert.Single(Rows());
            _pane.ResumeDataBinding();
            Assert.Equal(new[] { "Application|Protocol|Traffic", "80|6|2048", "22|6|512" }, Rows());
            // The test takes SteelBlue pixels in a rendered image as evidence of a plotted series:
            // they are present with data and gone after Clear. Clear also leaves the grid with a
            // single empty header line.
            Assert.True(HasColor(_pane.GetChartImage(new Size(300, 200)), Color.SteelBlue));
            _pane.Clear();
            Assert.Equal(new[] { "" }, Rows());
            Assert.False(HasColor(_pane.GetChartImage(new Size(300, 200)), Color.SteelBlue));
        }

        [Fact]
        public void AUnitChangeRelabelsTheUnitColumnAndTheValueAxis()
        {
            _pane.UnitColumn = "Traffic";
            _pane.SetData(Chart(2048), Grid());
            // With UnitColumn set to Traffic, 2048 bytes as Kilobytes is 2048 / 1024 = 2 KB. As
            // Kilobits it is 2048 × 8 = 16384 bits / 1000 = 16.384, shown as 16.38 Kb. Application
            // and Protocol keep their raw text.
            _pane.UnitDisplay = UnitType.Kilobytes;
            // This delegate is captured once, yet it must follow the later switch to Kilobits. So
            // the axis filter has to read the pane's current unit rather than one fixed when it
            // was set.
            Func<double, object, string> axis = Find<UltraChart>(_pane).Axis.Y.Labels.Filter;
            Assert.Equal("80|6|2 KB", Rows()[1]);
            Assert.Equal("2 KB", axis(2048, null));
            _pane.UnitDisplay = UnitType.Kilobits;
            Assert.Equal("80|6|16.38 Kb", Rows()[1]);
            Assert.Equal("16.38 Kb", axis(2048, null));
            Assert.Equal(AxisItemLabelFormat.FilteredText, Find<UltraChart>(_pane).Axis.Y.Labels.ItemFormat);
        }

        [Fact]
        public void ADisplayFilterStillAppliesAfterNewDataAndCanBeRemoved()
        {
            _pane.SetDisplayFilter("Application", new PortFilter());
            // Calling SetData twice proves that a filter registered before any data survives a
            // reload. PortFilter turns 80 with protocol 6 into 80/tcp.
            _pane.SetData(Chart(1), Grid());
            _pane.SetData(Chart(1), Grid());
            Assert.Equal("80/tcp|6|2048", Rows()[1]);
            // Removing the filter by column name restores the raw cell text on rows already
            // loaded, without another SetData.
            _pane.RemoveDisplayFilter("Application");
            Assert.Equal("80|6|2048", Rows()[1]);
        }

        [Fact]
        public void TheEnumeratorYieldsTheHeaderThenTheVisibleRowsAsShown()
        {
            _pane.SetData(Chart(1), Grid());
            UltraGridBand band = Find<UltraGrid>(_pane).DisplayLayout.Bands[0];
            // Hiding Protocol drops it from the enumeration, and VisiblePosition -1 puts Traffic
            // in front of Application. The ascending sort places 512 (port 22) before 2048 (port
            // 80), so the enumerator follows the grid as displayed, not the DataTable order.
            band.Columns["Protocol"].Hidden = true;
            band.Columns["Traffic"].Header.VisiblePosition = -1;
            band.Columns["Traffic"].SortIndicator = SortIndicator.Ascending;
            RowItem[] rows = _pane.GetGridEnumerator().ToArray();
            // The first item's cells are column headers, not data cells.
            Assert.Equal(GridEntityType.Column, rows[0].Cells.First().CellType);
            Assert.Equal(new[] { "Traffic|Application", "512|22", "2048|80" }, Rows());
        }

        [Fact]
        public void ThePaneIsFocusedWhileItsChartIs()
        {
            var box = new TextBox();
            _form.Controls.Add(box);
            // Focusing a sibling text box first ensures the pane starts unfocused, so the later
            // true can only come from the chart taking focus.
            box.Focus();
            Assert.False(_pane.Focused);
            Find<UltraChart>(_pane).Focus();
            Assert.True(_pane.Focused);
        }

        [Fact]
        public void TheChartSavesAsAnImageFile()
        {
            _pane.SetData(Chart(100), Grid());
            // GetTempFileName creates empty files that SaveChartImage overwrites. The two calls
            // cover both overloads: one takes an ImageFormat and one takes a chart RenderingType.
            string png = Path.GetTempFileName(), jpeg = Path.GetTempFileName();
            _pane.SaveChartImage(png, ImageFormat.Png);
            _pane.SaveChartImage(jpeg, RenderingType.Jpeg);
            // Reading RawFormat back checks the encoding actually written, since the temp names
            // carry no extension.
            using (Image image = Image.FromFile(png))
                Assert.Equal(ImageFormat.Png, image.RawFormat);
            using (Image image = Image.FromFile(jpeg))
                Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
            // The images are disposed before the delete, because Image.FromFile keeps its file
            // locked while the image is open.
            File.Delete(png);
            File.Delete(jpeg);
        }

        [Fact]
        public void BytesAreShownInTheChosenUnitOrScaled()
        {
            // In the default mode 1000 bytes is 8000 bits, so Kilobits gives 8 Kb and Bits gives
            // 8,000 b. With AutoScale on, 187500 bytes × 8 = 1,500,000 bits, shown as 1.5 Mb.
            var filter = new BytesEditorDataFilter(UnitType.Kilobits);
            int changes = 0;
            filter.UnitsChanged += (sender, e) => changes++;
            Assert.Equal("8 Kb", filter.Convert(1000));
            filter.Units = UnitType.Bits;
            // Setting the same unit twice raises UnitsChanged only once, so listeners hear only of
            // a real change.
            filter.Units = UnitType.Bits;
            Assert.Equal(1, changes);
            Assert.Equal("8,000 b", filter.Convert(1000));
            filter.AutoScale = true;
            Assert.Equal("1.5 Mb", filter.Convert(187500));
            // In SNMP mode the input is already bits per second: 493000 gives 493 Kbps with no ×8,
            // and 999 stays in bps below the 1000 step. With Bytes the value is divided by 8 and
            // then by 1024, so 12288 / 8 = 1536, and 1536 / 1024 = 1.5 KBps.
            filter.MeasurementType = MeasurementType.SNMP;
            Assert.Equal("493 Kbps", filter.Convert(493000));
            Assert.Equal("999 bps", filter.Convert(999));
            filter.Units = UnitType.Bytes;
            Assert.Equal("1.5 KBps", filter.Convert(12288));
        }

        /// <summary>
        /// Display filter for the Application column: it appends /tcp when the same row's Protocol
        /// is 6, else /udp, and returns true. The tests expect this result to be shown in place of
        /// the value.
        /// </summary>
        private class PortFilter : IDisplayDataFilter
        {
            public bool Convert(IDataRow row, object value, out object result)
            {
                result = value + (row.GetCellValue<int>("Protocol") == 6 ? "/tcp" : "/udp");
                return true;
            }
        }

        private string[] Rows()
        {
            return _pane.GetGridEnumerator().Select(r => string.Join("|", r.Cells.Select(c => c.DisplayText))).ToArray();
        }

        private static DataTable Chart(double bytes)
        {
            // One Time column and one series named 80, with three points a minute apart at 0,
            // bytes and 2 × bytes, so Chart(4000) plots 0, 4000 and 8000.
            var table = new DataTable();
            table.Columns.Add("Time", typeof(DateTime));
            table.Columns.Add("80", typeof(double));
            for (int i = 0; i < 3; i++)
                table.Rows.Add(DateTime.Today.AddMinutes(i), bytes * i);
            return table;
        }

        private static DataTable Grid()
        {
            // Two rows, ports 80 and 22 on protocol 6, with traffic of 2048 and 512. The column
            // names match the UnitColumn and display-filter keys the tests use.
            var table = new DataTable();
            table.Columns.Add("Application", typeof(int));
            table.Columns.Add("Protocol", typeof(int));
            table.Columns.Add("Traffic", typeof(long));
            table.Rows.Add(80, 6, 2048L);
            table.Rows.Add(22, 6, 512L);
            return table;
        }

        private static bool HasColor(Image image, Color color)
        {
            // Copying into a Bitmap allows GetPixel on any Image. The scan returns at the first
            // pixel whose ARGB equals the colour; otherwise it reads every pixel.
            using (var bitmap = new Bitmap(image))
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                            return true;
            return false;
        }

        private static T Find<T>(Control parent) where T : Control
        {
            // Looks at the direct children first, then recurses depth first into each child in
            // order. It returns null when no control of type T exists anywhere below parent.
            return parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }
    }
}
