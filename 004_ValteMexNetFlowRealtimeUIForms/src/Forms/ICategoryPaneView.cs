using System.Collections.Generic;
using ValteMex.NetFlow.Core.NetFlowProcessing;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// The tree of views (categories) of a traffic window.
    /// </summary>
    public interface ICategoryPaneView
    {
        ICategoryNode SelectedNode { get; }

        /// <summary>
        /// Lists applications seen in the traffic under the Applications view, each once.
        /// </summary>
        void AddApplications(IEnumerable<ServiceInfo> services);
    }

    /// <summary>
    /// A node of the views tree: the category it shows and the item it narrows the category to
    /// (null on the category's own nodes).
    /// </summary>
    public interface ICategoryNode
    {
        NetFlowDataCategory Category { get; }

        object Value { get; }

        string Text { get; set; }

        bool IsRootNode { get; }
    }
}
