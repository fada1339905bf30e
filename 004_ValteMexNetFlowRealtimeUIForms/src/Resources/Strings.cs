/*
 * Holds the fixed captions, titles and dialog filters as constants.
 */
namespace ValteMex.NetFlowRealtime.UI.Resources
{
    /// <summary>
    /// Captions, titles and file dialog filters of both windows.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// The extension includes its leading dot.
        /// </summary>
        public const string AnalysisFileExtension = ".nfc";
        /// <summary>
        /// Filters are description|pattern pairs joined by '|'; the first pair is preselected in
        /// the dialog.
        /// </summary>
        public const string OpenFileFilter = "Flow Capture Files (*.nfc)|*.nfc|All Files (*.*)|*.*";
        public const string SaveCaptureTitle = "Save Flow Capture As";
        public const string AddCredentialsTitle = "Add NetFlow Device";
        public const string CredentialsDeviceDescription = "Enter the address of the device that exports NetFlow and its SNMP credentials.";
        public const string ChartToSave = "Select the chart to save:";
        public const string ChartToClipboard = "Select the chart to copy to the clipboard:";
        /// <summary>
        /// The order of the pairs fixes the 1-based FilterIndex a save dialog reports: 1 is bmp, 2
        /// jpg, 3 png and 4 gif.
        /// </summary>
        public const string ImageSaveFileFilter = "Bitmap Files (*.bmp)|*.bmp|JPEG Files (*.jpg)|*.jpg|PNG Files (*.png)|*.png|GIF Files (*.gif)|*.gif";
        public const string ReportsFilter = "HTML Files (*.htm)|*.htm";
        /// <summary>
        /// '&amp;' marks the next letter as the access key; each show and hide pair uses the same
        /// letter, so the key stays the same whichever caption is shown.
        /// </summary>
        public const string ShowViewsPane = "Show &Views Pane";
        public const string HideViewsPane = "Hide &Views Pane";
        public const string ShowInboundTraffic = "Show &Inbound Traffic";
        public const string HideInboundTraffic = "Hide &Inbound Traffic";
        public const string ShowOutboundTraffic = "Show &Outbound Traffic";
        public const string HideOutboundTraffic = "Hide &Outbound Traffic";
        public const string Applications = "Applications";
        public const string Endpoints = "Endpoints";
        public const string Domains = "Domains";
        public const string Protocols = "Protocols";
        public const string Conversations = "Conversations";
        /// <summary>
        /// {0} takes the name of what is analysed.
        /// </summary>
        public const string TrafficAnalysisFor = "Traffic Analysis for {0}";
    }
}
