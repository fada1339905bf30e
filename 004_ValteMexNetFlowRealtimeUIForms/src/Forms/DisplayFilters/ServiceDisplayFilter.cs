using System;
using System.Globalization;
using ControlTraffic;
using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlowRealtime.UI.Forms.DisplayFilters
{
    /// <summary>
    /// Shows a port (a grid cell or a chart series) by its application name. A grid row's own
    /// Protocol cell picks the protocol, otherwise Protocol does; None takes any protocol.
    /// </summary>
    public class ServiceDisplayFilter : IDisplayDataFilter, ILabelFilter<string>
    {
        private readonly IServiceRegistry _registry;

        public ServiceDisplayFilter(IServiceRegistry registry)
        {
            _registry = registry;
        }

        public Protocol Protocol { get; set; }

        public string FilterID
        {
            get { return "SERVICE"; }
        }

        public bool Convert(IDataRow row, object value, out object result)
        {
            result = null;
            if (value == null || value is DBNull)
                return false;
            Protocol protocol = row != null && row.ContainsCell("Protocol") ? (Protocol)row.GetCellValue<int>("Protocol") : Protocol;
            result = ApplicationsCategoryNode.GetTextForNode(_registry, System.Convert.ToInt32(value, CultureInfo.InvariantCulture), protocol);
            return true;
        }

        public string GetDisplayText(string inText, object row)
        {
            return GetDisplayText(inText);
        }

        public string GetDisplayText(string inText)
        {
            int port;
            return int.TryParse(inText, out port) ? ApplicationsCategoryNode.GetTextForNode(_registry, port, Protocol) : inText;
        }
    }
}
