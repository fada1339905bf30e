/*
 * Holds the traffic window's user-scoped layout and display choices as typed properties over the
 * base class's string-keyed indexer. Each getter casts the stored object straight to the property
 * type. When nothing is stored, the DefaultSettingValue text is converted to that type.
 */
using System.Configuration;
using ValteMex.Common.Utility;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// The traffic window's panes, splitters and toolbar values. The defaults are the designer's.
    /// </summary>
    public sealed class TrafficFormSettings : FormSettings
    {
        /// <summary>
        /// All three Collapsed flags default to False, so a first run shows every pane.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ViewsPaneCollapsed { get { return (bool)this["ViewsPaneCollapsed"]; } set { this["ViewsPaneCollapsed"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool InboundTrafficCollapsed { get { return (bool)this["InboundTrafficCollapsed"]; } set { this["InboundTrafficCollapsed"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool OutboundTrafficCollapsed { get { return (bool)this["OutboundTrafficCollapsed"]; } set { this["OutboundTrafficCollapsed"] = value; } }

        /// <summary>
        /// The indexer key must match the property name exactly, or the setting is not found.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("201")]
        public int ChartSplitterPosition { get { return (int)this["ChartSplitterPosition"]; } set { this["ChartSplitterPosition"] = value; } }

        [UserScopedSetting, DefaultSettingValue("231")]
        public int ViewSplitterPosition { get { return (int)this["ViewSplitterPosition"]; } set { this["ViewSplitterPosition"] = value; } }

        [UserScopedSetting, DefaultSettingValue("121")]
        public int InboundTrafficSplitterPosition { get { return (int)this["InboundTrafficSplitterPosition"]; } set { this["InboundTrafficSplitterPosition"] = value; } }

        [UserScopedSetting, DefaultSettingValue("132")]
        public int OutboundTrafficSplitterPosition { get { return (int)this["OutboundTrafficSplitterPosition"]; } set { this["OutboundTrafficSplitterPosition"] = value; } }

        /// <summary>
        /// Top N: 2, 5, 10, 20 or 50.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("10")]
        public int DisplayLimit { get { return (int)this["DisplayLimit"]; } set { this["DisplayLimit"] = value; } }

        /// <summary>
        /// No range is listed for this value; it defaults to 5.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("5")]
        public int RefreshRate { get { return (int)this["RefreshRate"]; } set { this["RefreshRate"] = value; } }

        /// <summary>
        /// Minutes: 5, 10, 15, 30, 45 or 60.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("10")]
        public int DisplayPeriod { get { return (int)this["DisplayPeriod"]; } set { this["DisplayPeriod"] = value; } }

        /// <summary>
        /// The default text is converted to UnitType by member name, so "Kilobits" must stay a
        /// member of that enum or the default cannot load.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Kilobits")]
        public UnitType UnitDisplay { get { return (UnitType)this["UnitDisplay"]; } set { this["UnitDisplay"] = value; } }
    }
}
