/*
 * Exposes the embedded images as typed Bitmap properties, each looked up by name through one
 * lazily created ResourceManager. Every getter asks the ResourceManager again, and nothing is
 * cached in this class. Setting Culture changes which localized resource set later lookups use.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ValteMex.NetFlowRealtime.UI.Properties
{
    /// <summary>
    /// The images of both windows (Resources.resx; blank placeholders).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Null until ResourceManager is first read; after that the same manager serves every
        /// image.
        /// </summary>
        private static ResourceManager __resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the namespace and name of the embedded resources file,
                // or every lookup fails.
                if (__resourceManager == null)
                    __resourceManager = new ResourceManager("ValteMex.NetFlowRealtime.UI.Properties.Resources", typeof(Resources).Assembly);
                return __resourceManager;
            }
        }

        /// <summary>
        /// While null, lookups use the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        private static Bitmap GetImage(string name)
        {
            // GetObject returns null for an unknown name and the cast passes it on; a stored
            // object that is not a Bitmap throws InvalidCastException.
            return (Bitmap)ResourceManager.GetObject(name, Culture);
        }

        /// <summary>
        /// Each property name matches its resource key exactly, including case, because the name is
        /// passed as the key.
        /// </summary>
        internal static Bitmap AddNewMappingTr { get { return GetImage("AddNewMappingTr"); } }
        internal static Bitmap AppMap_Icon { get { return GetImage("AppMap_Icon"); } }
        internal static Bitmap background_gradient_links { get { return GetImage("background_gradient_links"); } }
        internal static Bitmap Browse { get { return GetImage("Browse"); } }
        internal static Bitmap CalendarTr { get { return GetImage("CalendarTr"); } }
        internal static Bitmap Checkmark { get { return GetImage("Checkmark"); } }
        internal static Bitmap Copy { get { return GetImage("Copy"); } }
        internal static Bitmap Cut { get { return GetImage("Cut"); } }
        internal static Bitmap DeleteTr { get { return GetImage("DeleteTr"); } }
        internal static Bitmap DisketTr { get { return GetImage("DisketTr"); } }
        internal static Bitmap Help { get { return GetImage("Help"); } }
        internal static Bitmap icon_interfaces_16x16 { get { return GetImage("icon_interfaces_16x16"); } }
        internal static Bitmap icon_netflow_16x16 { get { return GetImage("icon_netflow_16x16"); } }
        internal static Bitmap Keys { get { return GetImage("Keys"); } }
        internal static Bitmap NewAnalysis { get { return GetImage("NewAnalysis"); } }
        internal static Bitmap Paste { get { return GetImage("Paste"); } }
        internal static Bitmap Print { get { return GetImage("Print"); } }
        internal static Bitmap refreshSmall { get { return GetImage("refreshSmall"); } }
        internal static Bitmap Report { get { return GetImage("Report"); } }
        internal static Bitmap sw_logo { get { return GetImage("sw_logo"); } }
        internal static Bitmap toolbar_gradient { get { return GetImage("toolbar_gradient"); } }
        internal static Bitmap toolbar_gradient_mo { get { return GetImage("toolbar_gradient_mo"); } }
        internal static Bitmap TrafficIn { get { return GetImage("TrafficIn"); } }
        internal static Bitmap TrafficOut { get { return GetImage("TrafficOut"); } }
        internal static Bitmap Views { get { return GetImage("Views"); } }
    }
}
