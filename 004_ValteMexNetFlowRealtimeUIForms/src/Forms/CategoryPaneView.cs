/*
 * Builds the top-level view nodes in Initialize and reports selection changes, exposing the
 * selected node and its category. Incoming services go to the Applications node, found by scanning
 * the top-level nodes for its category. Initialize must run before AddApplications, or the lookup
 * returns null and adding fails.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinTree;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlowRealtime.UI.Resources;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// The views tree: Applications (by protocol, then the applications seen), Endpoints, Domains,
    /// Protocols (one node per protocol) and Conversations.
    /// </summary>
    public class CategoryPaneView : UltraTree, ICategoryPaneView
    {
        public event EventHandler<SelectedCategoryNodeChanged> SelectedCategoryNodeChanged;

        public CategoryPaneView()
        {
            // Raised on every AfterSelect with empty arguments; handlers read SelectedNode or
            // SelectedCategory for the new selection.
            AfterSelect += (sender, e) =>
            {
                if (SelectedCategoryNodeChanged != null)
                    SelectedCategoryNodeChanged(this, new SelectedCategoryNodeChanged());
            };
        }

        public new ICategoryNode SelectedNode
        {
            // Only the first selected node counts, and a node that is not an ICategoryNode also
            // yields null.
            get { return SelectedNodes.Count == 0 ? null : SelectedNodes[0] as ICategoryNode; }
        }

        public NetFlowDataCategory SelectedCategory
        {
            // With nothing selected this gives None instead of throwing.
            get { return SelectedNode == null ? NetFlowDataCategory.None : SelectedNode.Category; }
        }

        public void Initialize(IServiceRegistry registry)
        {
            Nodes.Add(new ApplicationsCategoryNode(registry));
            Nodes.Add(new CategoryNode(NetFlowDataCategory.Endpoints, null, Strings.Endpoints));
            Nodes.Add(new CategoryNode(NetFlowDataCategory.Domains, null, Strings.Domains));
            var protocols = new CategoryNode(NetFlowDataCategory.Protocols, null, Strings.Protocols);
            // Every protocol in the enum except None gets a child whose value is its byte number.
            foreach (Protocol protocol in Enum.GetValues(typeof(Protocol)))
            {
                if (protocol != Protocol.None)
                    protocols.Nodes.Add(new CategoryNode(NetFlowDataCategory.Protocols, (byte)protocol, protocol.ToString()));
            }
            Nodes.Add(protocols);
            Nodes.Add(new CategoryNode(NetFlowDataCategory.Conversations, null, Strings.Conversations));
        }

        public UltraTreeNode GetTopLevelNode(NetFlowDataCategory category)
        {
            foreach (UltraTreeNode node in Nodes)
            {
                // Every top-level node must implement ICategoryNode, or this cast throws.
                if (((ICategoryNode)node).Category == category)
                    return node;
            }
            return null;
        }

        public void AddApplications(IEnumerable<ServiceInfo> services)
        {
            var applications = (ApplicationsCategoryNode)GetTopLevelNode(NetFlowDataCategory.Applications);
            foreach (ServiceInfo service in services)
                applications.Add(service);
        }
    }

    public class SelectedCategoryNodeChanged : EventArgs
    {
    }
}
