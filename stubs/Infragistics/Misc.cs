// Stand-in for the Infragistics group box and button (Infragistics.Win.Misc), on a Panel and a Button.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// A panel with a header line that shows its image and text above the contained controls.
    /// </summary>
    public class UltraGroupBox : Panel, ISupportInitialize
    {
        private const int HeaderHeight = 20;
        private Appearance _headerAppearance;

        public UltraGroupBox()
        {
            Padding = new Padding(2, HeaderHeight, 2, 2);
            ResizeRedraw = true;
        }

        public Appearance HeaderAppearance
        {
            get { return _headerAppearance; }
            set { _headerAppearance = value; Invalidate(); }
        }

        /// <summary>
        /// ViewStyle and BorderStyle are only stored; painting never reads them, unlike the
        /// library's group box, which draws by them.
        /// </summary>
        public GroupBoxViewStyle ViewStyle { get; set; }
        public new GroupBoxBorderStyle BorderStyle { get; set; }

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 4;
            Image image = Appearance.ImageOf(_headerAppearance);
            if (image != null)
            {
                e.Graphics.DrawImage(image, x, (HeaderHeight - 16) / 2, 16, 16);
                x += 20;
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(x, 0, Width - x, HeaderHeight), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, HeaderHeight - 2, Width, HeaderHeight - 2);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    /// <summary>
    /// A button that shows the image of its Appearance.
    /// </summary>
    public class UltraButton : Button
    {
        private Appearance _appearance;

        public Appearance Appearance
        {
            get { return _appearance; }
            set
            {
                _appearance = value;
                Image = Appearance.ImageOf(value);
            }
        }

        /// <summary>
        /// ButtonStyle and UseOsThemes are only stored and change nothing, unlike the library's
        /// button, whose look follows them.
        /// </summary>
        public UIElementButtonStyle ButtonStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
    }

    public enum GroupBoxViewStyle { Office2003 }
    public enum GroupBoxBorderStyle { HeaderLine }
}
