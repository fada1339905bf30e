// Stand-in for the Infragistics status bar (Infragistics.Win.UltraWinStatusBar), on a StatusStrip with one label a panel.
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinStatusBar
{
    public class UltraStatusBar : StatusStrip
    {
        private readonly KeyedList<UltraStatusPanel> _panels = new KeyedList<UltraStatusPanel>(p => p.Key);

        public UltraStatusBar()
        {
            _panels.Changed += () =>
            {
                Items.Clear();
                foreach (UltraStatusPanel panel in _panels)
                {
                    Items.Add(panel.Label);
                }
            };
        }

        public KeyedList<UltraStatusPanel> Panels => _panels;
    }

    /// <summary>
    /// One keyed panel of the status bar; its properties go straight to the label that shows it.
    /// </summary>
    public class UltraStatusPanel
    {
        internal readonly ToolStripStatusLabel Label = new ToolStripStatusLabel { TextAlign = ContentAlignment.MiddleLeft };
        private Appearance _appearance;
        private PanelSizingMode _sizingMode;

        public string Key { get; set; }
        /// <summary>
        /// WrapText is only stored and the label never wraps, unlike the library's panel, which
        /// wraps its text when this is true.
        /// </summary>
        public DefaultableBoolean WrapText { get; set; }

        public PanelSizingMode SizingMode
        {
            get { return _sizingMode; }
            set
            {
                _sizingMode = value;
                Label.Spring = value == PanelSizingMode.Spring;
            }
        }

        public Appearance Appearance
        {
            get { return _appearance; }
            set
            {
                _appearance = value;
                Label.Image = Appearance.ImageOf(value);
                Label.TextAlign = Appearance.Align(value == null ? HAlign.Default : value.TextHAlign);
            }
        }

        public Size Padding
        {
            get { return new Size(Label.Padding.Left, Label.Padding.Top); }
            set { Label.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
        }

        public string Text
        {
            get { return Label.Text; }
            set { Label.Text = value; }
        }

        public string ToolTipText
        {
            get { return Label.ToolTipText; }
            set { Label.ToolTipText = value; }
        }

        public int Width
        {
            get { return Label.Width; }
            set { Label.Width = value; }
        }

        public bool Visible
        {
            get { return Label.Available; }
            set { Label.Available = value; }
        }
    }

    public enum PanelSizingMode { Automatic, Spring }
}
