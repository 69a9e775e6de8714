using System.Collections.Generic;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.UI.UIPanels
{
    [UIComponent("treePropertiesComponent", false)]
    public class TreePropertiesPanel : PanelComponentRenderer
    {
        /// <summary>
        /// The tree on the left side
        /// </summary>
        private TreeComponentRenderer _tree;

        public TreeComponentRenderer Tree => _tree;

        /// <summary>
        /// The properties panel on the right side
        /// </summary>
        private PropertiesComponentRenderer _properties;

        /// <summary>
        /// Collection of node to properties
        /// </summary>
        private readonly Dictionary<ITreeNode, IEnumerable<ISimProperty>> _propsPerNode;

        public TreePropertiesPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            _propsPerNode = new Dictionary<ITreeNode, IEnumerable<ISimProperty>>();
            // The layout is built in code: tree at 30% width on the left and properties at 70% on
            // the right, each attached to the other.
            LayoutDefinition layout = new LayoutDefinition { Layout = new Layout { Components = new List<Component>() } };
            Component treeComponent = new Component("tree", "treeComponent", ComponentLengthType.Percentage, 30, ComponentLengthType.Percentage, 100)
            {
                RightAttachment = "properties"
            };
            Component propertiesComponent = new Component("properties", "propertiesComponent", ComponentLengthType.Percentage, 70, ComponentLengthType.Percentage, 100)
            {
                LeftAttachment = "tree"
            };
            layout.Layout.Components.Add(treeComponent);
            layout.Layout.Components.Add(propertiesComponent);

            SetLayout(layout);
        }

        /// <summary>
        /// Initialize the tree and event handlers.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            _tree = GetComponent<TreeComponentRenderer>("tree");
            _properties = GetComponent<PropertiesComponentRenderer>("properties");
            
            //Set the event handlers
            _tree.ItemSelected += OnNodeSelected;
            _tree.ItemDeleted += OnNodeDeleted;
            _tree.AllowSelection(true);
        }

        /// <summary>
        /// Deals with when a node has been removed, by deleting it from the props dictionary
        /// </summary>
        private void OnNodeDeleted(ITreeComponent sender, TreeItemSelectedEventArgs args)
        {
            ITreeNode selectedNode = args.Node;
            if (_propsPerNode.ContainsKey(selectedNode))
            {
                _propsPerNode.Remove(selectedNode);
            }
        }

        /// <summary>
        /// Deals with when a node has been clicked and changed as a result, displaying the properties for that node
        /// </summary>
        private void OnNodeSelected(ITreeComponent sender, TreeItemSelectedEventArgs args)
        {
            ITreeNode selectedNode = args.Node;
            IEnumerable<ISimProperty> props = null;
            // A null node would make ContainsKey throw ArgumentNullException, so it is checked
            // first and treated as showing no properties.
            if (selectedNode != null && _propsPerNode.ContainsKey(selectedNode))
            {
                props = _propsPerNode[selectedNode];
            }
            _properties.SetProperties(props);
            _properties.Refresh();
        }

        /// <summary>
        /// Defines the properties to be displayed for a given tree node
        /// </summary>
        public void SetPropertiesForNode(ITreeNode node, IEnumerable<ISimProperty> props)
        {
            // Nodes are matched by reference unless ITreeNode overrides equality. A null node
            // throws ArgumentNullException.
            if (_propsPerNode.ContainsKey(node))
            {
                _propsPerNode[node] = props;
            }
            else
            {
                _propsPerNode.Add(node, props);
            }
            if (_tree.SelectedNode == node)
            {
                // A new or existing entry updates and refreshes the panel when its node is selected.
                _properties.SetProperties(props);
                _properties.Refresh();
            }
        }

        public void Clear()
        {
            // The tree is replaced by a new empty root keeping the old root caption; the
            // properties panel still shows whatever was last set.
            _tree.SetTreeRoot(_tree.CreateTreeNode(_tree.RootNode.Caption, ""));
            _propsPerNode.Clear();
        }
    }
}
