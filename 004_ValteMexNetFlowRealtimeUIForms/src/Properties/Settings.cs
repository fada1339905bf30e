/*
 * Shares one synchronized settings instance for the application: a fixed NetFlow timeout and the
 * user's port and first-run flag.
 */
using System.Configuration;

namespace ValteMex.NetFlowRealtime.UI.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so property reads and writes from several threads are
        /// serialized.
        /// </summary>
        private static readonly Settings __default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return __default; }
        }

        /// <summary>
        /// Seconds after its last flow during which an interface still counts as sending NetFlow.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("60")]
        public int NetFlowTimeout
        {
            // Application-scoped, so it has no setter and cannot be changed by the user at run
            // time.
            get { return (int)this["NetFlowTimeout"]; }
        }

        /// <summary>
        /// Starts True for each user until code sets it and saves.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool FirstTimeLaunch
        {
            get { return (bool)this["FirstTimeLaunch"]; }
            set { this["FirstTimeLaunch"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2055")]
        public int NetFlowPort
        {
            get { return (int)this["NetFlowPort"]; }
            set { this["NetFlowPort"] = value; }
        }
    }
}
