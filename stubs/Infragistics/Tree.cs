// Stand-in for the Infragistics tree (Infragistics.Win.UltraWinTree), on a TreeView whose nodes are UltraTreeNodes.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public class UltraTree : TreeView, ISupportInitialize
    {
        private UIElementBorderStyle _borderStyle = UIElementBorderStyle.Solid;

        public new UIElementBorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                // Inset and Dotted both fall back here to a plain single-line border, where
                // UltraTree draws the chosen border style.
                base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public Color NodeConnectorColor
        {
            get { return LineColor; }
            set { LineColor = value; }
        }

        /// <summary>
        /// Override starts out null here, and nothing in the tree reads its settings, so the copy,
        /// cut, paste, delete, sort, selection-type and double-click settings have no effect.
        /// UltraTree creates its Override on first access and applies those settings.
        /// </summary>
        public Override Override { get; set; }
        public ScrollBounds ScrollBounds { get; set; }

        public UltraTreeNode ActiveNode => SelectedNode as UltraTreeNode;

        /// <summary>
        /// The tree selects one node at a time, so this holds the selected node or nothing.
        /// </summary>
        public ReadOnlyCollection<UltraTreeNode> SelectedNodes
        {
            get
            {
                var nodes = new List<UltraTreeNode>();
                if (ActiveNode != null)
                {
                    nodes.Add(ActiveNode);
                }
                return nodes.AsReadOnly();
            }
        }

        public bool PerformAction(UltraTreeAction action, bool shift, bool control)
        {
            if (action != UltraTreeAction.EnterEditMode || ActiveNode == null)
            {
                return false;
            }
            LabelEdit = true;
            ActiveNode.BeginEdit();
            return true;
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class UltraTreeNode : TreeNode
    {
    }

    public class Override
    {
        public DefaultableBoolean AllowCopy { get; set; }
        public DefaultableBoolean AllowCut { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowPaste { get; set; }
        public NodeDoubleClickAction NodeDoubleClickAction { get; set; }
        public SelectType SelectionType { get; set; }
        public SortType Sort { get; set; }
    }

    public enum NodeDoubleClickAction { None }
    public enum SelectType { Single }
    public enum SortType { None }
    public enum ScrollBounds { ScrollToFill }
    public enum UltraTreeAction { EnterEditMode }
}
