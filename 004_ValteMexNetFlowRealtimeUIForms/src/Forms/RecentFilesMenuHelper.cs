/*
 * Builds a popup menu of buttons from the shared recent file list, and opens the file whose button
 * is clicked. The constructor hooks two events of the popup's toolbars manager and fills the menu
 * once. Every dropdown then rebuilds the buttons, so the menu always shows the list as it stands.
 * A click is mapped back to its file through the index carried in the tool key.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinToolbars;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Fills a popup menu with the recent capture files each time a menu opens, and opens the one
    /// clicked in a traffic window.
    /// </summary>
    public class RecentFilesMenuHelper
    {
        private const string FileKey = "Recent file ";
        private readonly PopupMenuTool _popup;

        public RecentFilesMenuHelper(PopupMenuTool popup)
        {
            _popup = popup;
            popup.ToolbarsManager.BeforeToolDropdown += ToolbarsManager_BeforeToolDropdown;
            popup.ToolbarsManager.ToolClick += ToolbarsManager_ToolClick;
            Fill();
        }

        /// <summary>
        /// Raised after a recent file was opened.
        /// </summary>
        public event EventHandler FileOpened;

        private void Fill()
        {
            var files = NetFlowApplication.RecentFileList.Files;
            var tools = new List<ToolBase>();
            for (int i = 0; i < files.Count; i++)
            {
                // The key ends in the list index, which ToolClick parses back; index 2 gives key
                // "Recent file 2" and caption "&3 " plus the path, with 3 as the access key.
                var tool = new ButtonTool(FileKey + i);
                tool.SharedProps.Caption = "&" + (i + 1) + " " + files[i];
                tools.Add(tool);
            }
            _popup.Tools.Clear();
            _popup.Tools.AddRange(tools.ToArray());
            // With an empty list the popup stays in place but is disabled.
            _popup.SharedProps.Enabled = files.Count > 0;
        }

        private void ToolbarsManager_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            Fill();
        }

        private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // ToolClick fires for every tool of the manager, so keys without the prefix belong to
            // other tools and are left alone.
            if (!e.Tool.Key.StartsWith(FileKey))
                return;
            string file = NetFlowApplication.RecentFileList.Files[int.Parse(e.Tool.Key.Substring(FileKey.Length))];
            // FileOpened is raised only when OpenCaptureFile returns true.
            if (FileHelper.OpenCaptureFile(_popup.ToolbarsManager.DockWithinContainer, file) && FileOpened != null)
                FileOpened(this, EventArgs.Empty);
        }
    }
}
