using System;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Names the toolbar tool or editor that a traffic window's user clicked or changed.
    /// </summary>
    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(string toolKey)
        {
            ToolKey = toolKey;
        }

        public string ToolKey { get; private set; }
    }
}
