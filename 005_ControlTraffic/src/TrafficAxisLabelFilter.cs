/*
 * Formats chart axis values through a byte-unit data filter: each double is turned into a long and
 * passed to the filter's string conversion. When the filter raises UnitsChanged, the axis label
 * format is switched to filtered text.
 */
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

namespace ControlTraffic
{
    internal class TrafficAxisLabelFilter : ILabelFilter<double>
    {
        private readonly AxisLabelAppearance _labelAppearance;

        public string FilterID { get { return "CUSTOM_BYTE"; } }

        private readonly BytesEditorDataFilter _dataFilter;

        public TrafficAxisLabelFilter(AxisLabelAppearance labelAppearance, BytesEditorDataFilter dataFilter)
        {
            _labelAppearance = labelAppearance;

            _dataFilter = dataFilter;
            
            _dataFilter.UnitsChanged += UnitsChanged;
        }

        public string GetDisplayText(double value, object row)
        {
            // The row argument is ignored. Convert.ToInt64 rounds to the nearest whole number and
            // sends ties to the even one, so 2.5 becomes 2 and 3.5 becomes 4.
            return GetDisplayText(System.Convert.ToInt64(value));
        }

        public string GetDisplayText(double value)
        {
            return GetDisplayText(System.Convert.ToInt64(value));
        }

        public string GetDisplayText(long value)
        {
            return _dataFilter.Convert(value);
        }

        private void UnitsChanged(object sender, System.EventArgs e)
        {
            _labelAppearance.ItemFormat = AxisItemLabelFormat.FilteredText;
        }
    }
}
