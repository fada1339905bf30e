using System;
using System.Globalization;
using ControlTraffic;

namespace ValteMex.NetFlowRealtime.UI.Forms.DisplayFilters
{
    /// <summary>
    /// Shows a byte count in the largest unit that keeps it at 1 or more (1024 bytes to a KB).
    /// </summary>
    public class TrafficDisplayFilter : IDisplayDataFilter
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB" };

        public bool Convert(IDataRow row, object value, out object result)
        {
            result = null;
            if (value == null || value is DBNull)
                return false;
            double bytes = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            int unit = 0;
            while (bytes >= 1024 && unit < Units.Length - 1)
            {
                bytes /= 1024;
                unit++;
            }
            result = string.Format(CultureInfo.CurrentCulture, "{0:0.##} {1}", bytes, Units[unit]);
            return true;
        }
    }
}
