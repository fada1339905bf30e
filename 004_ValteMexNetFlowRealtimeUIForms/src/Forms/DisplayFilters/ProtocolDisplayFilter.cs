/*
 * Turns protocol numbers into enum names, for grid cells through Convert and for chart labels
 * through GetDisplayText, both through GetName.
 */
using System;
using System.Globalization;
using ControlTraffic;
using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlowRealtime.UI.Forms.DisplayFilters
{
    /// <summary>
    /// Shows a protocol number (a grid cell or a chart series) by its name.
    /// </summary>
    public class ProtocolDisplayFilter : IDisplayDataFilter, ILabelFilter<string>
    {
        public string FilterID
        {
            get { return "PROTOCOL"; }
        }

        public bool Convert(IDataRow row, object value, out object result)
        {
            result = null;
            // Null and DBNull report no conversion and leave result null.
            if (value == null || value is DBNull)
                return false;
            result = GetName(System.Convert.ToInt32(value, CultureInfo.InvariantCulture));
            return true;
        }

        public string GetDisplayText(string inText, object row)
        {
            return GetDisplayText(inText);
        }

        public string GetDisplayText(string inText)
        {
            int number;
            // Text that is not an integer, such as a label already named, comes back unchanged.
            return int.TryParse(inText, out number) ? GetName(number) : inText;
        }

        private static string GetName(int number)
        {
            // The range check stops the byte cast from wrapping. Example: 300 fails it and shows
            // as "300" instead of being read as byte 44.
            return number >= 0 && number <= byte.MaxValue && Enum.IsDefined(typeof(Protocol), (byte)number)
                ? ((Protocol)number).ToString() : number.ToString(CultureInfo.CurrentCulture);
        }
    }
}
