using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// A window's place and size, kept between runs with the window's own values.
    /// </summary>
    public abstract class FormSettings : ApplicationSettingsBase
    {
        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Point FormLocation
        {
            get { return (Point)this["FormLocation"]; }
            set { this["FormLocation"] = value; }
        }

        /// <summary>
        /// The client size; empty until the window was first closed.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Size FormSize
        {
            get { return (Size)this["FormSize"]; }
            set { this["FormSize"] = value; }
        }

        public void LoadFormSettings(Form form)
        {
            if (FormSize.IsEmpty)
                return;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = FormLocation;
            form.ClientSize = FormSize;
        }

        public void SaveSettings(Form form)
        {
            FormLocation = form.Location;
            FormSize = form.ClientSize;
        }
    }
}
