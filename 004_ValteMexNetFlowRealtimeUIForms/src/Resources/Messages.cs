/*
 * Gathers the texts of message boxes and the status bar as compile-time constants. Several of them
 * are composite format strings.
 */
namespace ValteMex.NetFlowRealtime.UI.Resources
{
    /// <summary>
    /// Message box and status texts of both windows; {n} are their format arguments.
    /// </summary>
    internal static class Messages
    {
        /// <summary>
        /// {0} is the port number the receiver tried to use.
        /// </summary>
        public const string ErrorStartingNetFlowReceiver = "The NetFlow receiver cannot listen on port {0}. Check that no other program uses this port.";
        /// <summary>
        /// {0} takes the error text after the colon, as do the other "could not" messages.
        /// </summary>
        public const string ErrorSavingServiceInfo = "The application mappings could not be saved: {0}";
        public const string TooManyCaptures = "A flow capture of {0} is already running. Stop it before you start another one.";
        public const string InvalidPath = "The capture file path is not valid.";
        public const string InterfaceIsNotSelected = "Select the interface to capture.";
        public const string NetflowNotDetected = "No NetFlow data is received from the selected interface.";
        public const string DeviceNotSelected = "Select a device first.";
        /// <summary>
        /// {0} names the source being waited on.
        /// </summary>
        public const string WaitingForNetFlow = "Waiting for NetFlow data from {0}...";
        /// <summary>
        /// These two are lowercase phrase fragments rather than sentences; {0} is the device or
        /// interface.
        /// </summary>
        public const string Device = "device {0}";
        public const string Interface = "interface {0}";
        public const string OverwriteCapture = "The capture file already exists. Do you want to replace it?";
        public const string ErrorStartingAnalysis = "The flow capture could not be started: {0}";
        public const string ErrorOpeningAnalysis = "The flow capture file could not be opened: {0}";
        /// <summary>
        /// {0} is the device the stored credentials belong to.
        /// </summary>
        public const string DeviceExists = "Credentials are already stored for {0}. Do you want to replace them?";
        public const string RemoveDevice = "Do you want to remove the device {0}?";
        /// <summary>
        /// Takes two arguments: {0} the port and {1} the text shown in parentheses.
        /// </summary>
        public const string ServiceExists = "Port {0} ({1}) is already mapped to an application.";
        /// <summary>
        /// Shown when a report is asked for with no view selected.
        /// </summary>
        public const string ReportNoCategorySelected = "Select a view before you generate a report.";
        public const string ErrorGeneratingReport = "The report could not be generated: {0}";
    }
}
