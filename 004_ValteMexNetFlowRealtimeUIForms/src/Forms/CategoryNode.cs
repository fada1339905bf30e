/*
 * Defines the view tree's nodes, each tagged with a data category and a value, and the
 * Applications node that groups applications under fixed TCP and UDP children. Add names a
 * ServiceInfo from the registry and files it under its protocol, and SyncWith renames every stored
 * application after the registry changes. A node's text is the name with the port in parentheses,
 * or the port alone.
 */
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Win.UltraWinTree;
using ValteMex.NetFlow.Core.NetFlowProcessing;
using ValteMex.NetFlow.Core.NetFlowProcessing.NetFlowDS;
using ValteMex.NetFlowRealtime.UI.Resources;

namespace ValteMex.NetFlowRealtime.UI.Forms
{
    /// <summary>
    /// Value depends on the node: null for top-level nodes, a byte protocol number for protocol
    /// nodes and a ServiceInfo for application nodes.
    /// </summary>
    public class CategoryNode : UltraTreeNode, ICategoryNode
    {
        public CategoryNode(NetFlowDataCategory category, object value, string text)
        {
            Category = category;
            Value = value;
            Text = text;
        }

        public NetFlowDataCategory Category { get; private set; }

        public object Value { get; private set; }

        public bool IsRootNode
        {
            get { return Level == 0; }
        }
    }

    /// <summary>
    /// The Applications view: a node per protocol, which shows that protocol's applications as
    /// Protocols does, under which each application seen is a node whose Value is its ServiceInfo,
    /// named from the registry.
    /// </summary>
    public class ApplicationsCategoryNode : CategoryNode
    {
        /// <summary>
        /// Holds only TCP and UDP, set up in the constructor, so Add ignores services of other
        /// protocols.
        /// </summary>
        private readonly Dictionary<Protocol, UltraTreeNode> _protocolNodes = new Dictionary<Protocol, UltraTreeNode>();
        private IServiceRegistry _registry;

        public ApplicationsCategoryNode(IServiceRegistry registry)
            : base(NetFlowDataCategory.Applications, null, Strings.Applications)
        {
            _registry = registry;
            foreach (Protocol protocol in new[] { Protocol.TCP, Protocol.UDP })
            {
                // The value is the byte protocol number, the same form the Protocols view's
                // children carry.
                _protocolNodes[protocol] = new CategoryNode(NetFlowDataCategory.Protocols, (byte)protocol, protocol.ToString());
                Nodes.Add(_protocolNodes[protocol]);
            }
        }

        /// <summary>
        /// The application's name and port, or its port alone while it has no name.
        /// </summary>
        public static string GetTextForNode(IServiceRegistry registry, int port, Protocol protocol)
        {
            return GetText(GetServiceName(registry, port, protocol), port);
        }

        private static string GetText(string name, int port)
        {
            // Example: name http and port 80 give "http (80)"; with no name the text is "80".
            return name == null ? port.ToString(CultureInfo.CurrentCulture)
                                : string.Format(CultureInfo.CurrentCulture, "{0} ({1})", name, port);
        }

        /// <summary>
        /// Protocol None takes the first name of the port under any protocol.
        /// </summary>
        private static string GetServiceName(IServiceRegistry registry, int port, Protocol protocol)
        {
            if (protocol != Protocol.None)
            {
                ServicePortsInfo row = registry.Data.FindByPortProtocol(port, (int)protocol);
                return row == null ? null : row.ServiceName;
            }
            foreach (ServicePortsInfo row in registry.Data)
            {
                if (row.Port == port)
                    return row.ServiceName;
            }
            return null;
        }

        public void Add(ServiceInfo service)
        {
            UltraTreeNode protocolNode;
            if (!_protocolNodes.TryGetValue(service.Protocol, out protocolNode))
                return;
            // Ports are compared within one protocol node only, so port 53 can appear under both
            // TCP and UDP, but only once under each.
            foreach (UltraTreeNode node in protocolNode.Nodes)
            {
                if (((ServiceInfo)((ICategoryNode)node).Value).Port == service.Port)
                    return;
            }
            // The name is stored in the ServiceInfo that becomes the node's Value, which SyncWith
            // later reads and rewrites.
            service.ServiceName = GetServiceName(_registry, service.Port, service.Protocol);
            protocolNode.Nodes.Add(new CategoryNode(NetFlowDataCategory.Applications, service,
                                                    GetText(service.ServiceName, service.Port)));
        }

        /// <summary>
        /// Names the applications again from the registry.
        /// </summary>
        public void SyncWith(IServiceRegistry registry)
        {
            // Kept so that applications added afterwards are named from the new registry too.
            _registry = registry;
            foreach (UltraTreeNode protocolNode in _protocolNodes.Values)
            {
                foreach (UltraTreeNode node in protocolNode.Nodes)
                {
                    var service = (ServiceInfo)((ICategoryNode)node).Value;
                    // A port whose name was removed from the registry falls back to its number.
                    service.ServiceName = GetServiceName(registry, service.Port, service.Protocol);
                    node.Text = GetText(service.ServiceName, service.Port);
                }
            }
        }
    }
}
