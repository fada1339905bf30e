/*
 * Renders the whole report into one StringBuilder and writes it in a single call, using UTF-8 to
 * match the meta charset. Text taken from the view and its cells passes through HtmlEncode. Charts
 * are inlined as base64 data URIs, so the report is one self-contained file.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using ControlTraffic;
using ValteMex.NetFlowRealtime.UI.Forms;

namespace ValteMex.NetFlowRealtime.UI.Reports
{
    /// <summary>
    /// Writes what a traffic window shows as one HTML page: its title, time window and view, then
    /// each traffic pane's chart (an embedded PNG image) and grid (a table).
    /// </summary>
    public class ReportGenerator
    {
        /// <summary>
        /// Every chart is rendered at 640 by 300 pixels, whatever its size on screen.
        /// </summary>
        private static readonly Size ChartSize = new Size(640, 300);
        private readonly INetFlowView _view;

        public ReportGenerator(INetFlowView view)
        {
            _view = view;
        }

        public string Title { get; set; }

        public void ExportTo(string path)
        {
            var html = new StringBuilder();
            // The format uses {0} twice, so the encoded Title fills both the title element and the
            // heading.
            html.AppendFormat("<html><head><meta charset=\"utf-8\"><title>{0}</title></head><body><h1>{0}</h1>", Encode(Title));
            html.AppendFormat("<p>{0} - {1}</p>", _view.StartTime, _view.EndTime);
            ICategoryNode node = _view.CategoryView.SelectedNode;
            // The root node shows its category alone; any other node shows "Category: Text", such
            // as "Protocols: TCP".
            html.AppendFormat("<p>{0}</p>", Encode(node.IsRootNode ? node.Category.ToString() : node.Category + ": " + node.Text));
            foreach (ITrafficControlView traffic in _view.TrafficViews)
            {
                html.AppendFormat("<h2>{0}</h2>", Encode(traffic.Title));
                // The image and its stream are disposed after each pane, so only the base64 text
                // is kept.
                using (Image image = traffic.GetChartImage(ChartSize))
                using (var stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png);
                    html.AppendFormat("<img src=\"data:image/png;base64,{0}\">", Convert.ToBase64String(stream.ToArray()));
                }
                html.Append("<table border=\"1\">");
                foreach (RowItem row in traffic.GetGridEnumerator())
                {
                    html.Append("<tr>");
                    foreach (CellItem cell in row.Cells)
                        html.AppendFormat(cell.CellType == GridEntityType.Column ? "<th>{0}</th>" : "<td>{0}</td>", Encode(cell.DisplayText));
                    html.Append("</tr>");
                }
                html.Append("</table>");
            }
            html.Append("</body></html>");
            // WriteAllText replaces any existing file at path.
            File.WriteAllText(path, html.ToString(), Encoding.UTF8);
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text);
        }
    }
}
