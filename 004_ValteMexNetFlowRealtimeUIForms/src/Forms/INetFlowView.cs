using System;
using System.Collections.Generic;
using System.ComponentModel;
using ControlTraffic;
using ValteMex.NetFlow.Core;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// A traffic window as its strategy and its report see it.
    /// </summary>
    public interface INetFlowView
    {
        event EventHandler<ToolEventArgs> ToolClicked;

        event EventHandler<ToolEventArgs> ToolValueChanged;

        event CancelEventHandler Closing;

        INetFlowDataStore NetFlowDataStore { get; }

        IList<ITrafficControlView> TrafficViews { get; }

        ICategoryPaneView CategoryView { get; }

        DateTime StartTime { get; }

        DateTime EndTime { get; }

        /// <summary>
        /// The start time editor: setting it sets the earliest time that can be chosen.
        /// </summary>
        DateTime MinTime { get; set; }

        /// <summary>
        /// The end time editor: setting it sets the latest time that can be chosen.
        /// </summary>
        DateTime MaxTime { get; set; }

        /// <summary>
        /// Seconds between two refreshes of a live capture.
        /// </summary>
        int RefreshRate { get; set; }

        /// <summary>
        /// Minutes of a live capture shown.
        /// </summary>
        int DisplayPeriod { get; set; }

        int DisplayLimit { get; set; }

        void DisplayCaptureControls(bool visible);

        void DisplayDateControls(bool visible);

        void SetStatusBarText(string panelName, string text);

        /// <summary>
        /// Queries the selected view again; call it on the window's thread.
        /// </summary>
        void RefreshViews();
    }
}
