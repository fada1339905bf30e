// Stand-in for the Infragistics tool tip manager (Infragistics.Win.UltraWinToolTip), on the WinForms ToolTip.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipManager : Component
    {
        private readonly ToolTip _toolTip = new ToolTip();

        public UltraToolTipManager(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        public ContainerControl ContainingControl { get; set; }
        public ToolTipDisplayStyle DisplayStyle { get; set; }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            _toolTip.SetToolTip(control, info == null ? null : info.ToolTipText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class UltraToolTipInfo
    {
        /// <summary>
        /// Only the text is kept; the image, title and enabled arguments are ignored, unlike the
        /// library's tool tip.
        /// </summary>
        public UltraToolTipInfo(string toolTipText, ToolTipImage image, string title, DefaultableBoolean enabled)
        {
            ToolTipText = toolTipText;
        }

        public string ToolTipText { get; set; }
    }
}
