using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ValteMex.NetFlow.Core.Access;
using ValteMex.NetFlowRealtime.UI.Resources;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    public static class FileHelper
    {
        public static string DefaultCaptureFilePath
        {
            get { return Path.Combine(DirectoryHelper.CaptureDocumentsDirectory, "Capture" + Strings.AnalysisFileExtension); }
        }

        /// <summary>
        /// Opens the help pages (a plain stand-in page) with the desktop's viewer.
        /// </summary>
        public static void OpenHelp()
        {
            string page = Path.Combine(DirectoryHelper.ExeLocation, "Documentation", "default.htm");
            Process.Start(new ProcessStartInfo("xdg-open", "\"" + page + "\"") { UseShellExecute = false });
        }

        /// <summary>
        /// Lets the user choose a saved capture and opens it; false when cancelled or not opened.
        /// </summary>
        public static bool BrowseForCaptureFile(IWin32Window owner, out string fileName)
        {
            fileName = null;
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = Strings.OpenFileFilter;
                dialog.InitialDirectory = DirectoryHelper.CaptureDocumentsDirectory;
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return false;
                fileName = dialog.FileName;
            }
            return OpenCaptureFile(owner, fileName);
        }

        /// <summary>
        /// Shows a saved capture in a new traffic window and puts it first in the recent files.
        /// </summary>
        public static bool OpenCaptureFile(IWin32Window owner, string fileName)
        {
            try
            {
                new TrafficForm(new FileNetFlowView(new AccessNetFlowDataStore(fileName))).Show();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is DbException)
            {
                MessageBox.Show(owner, string.Format(Messages.ErrorOpeningAnalysis, ex.Message), Application.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            NetFlowApplication.RecentFileList.Add(fileName);
            return true;
        }
    }
}
