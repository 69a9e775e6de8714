/*
 * Wraps a scene-graph viewport as a UI component. The constructor hooks the panel's show and hide
 * events and creates a named viewport through the container. Visibility changes, background
 * colors, resize callbacks and the lazily fetched scene all reach the viewport through the
 * renderer's UICallDelegate. A static part registers a "SceneGraph" debug tool. DebugInit builds a
 * property dialog and a tree tab once. Debug fills that tree with the entity and node hierarchies
 * of the scene graph components on the current panel. Selecting a tree item opens its properties,
 * and dropping one node inside another moves it to the new parent.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.SGRenderer.Consumers;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.UI.Style;
using Melviren.SceneGraph;
using Melviren.SceneGraph.Nodes;
using Melviren.SceneGraph.Properties;
using Melmedex.Utilities;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Graphics.Entities;

namespace Melmedex.ACT.SGRenderer
{
    public class SceneGraphComponentRenderer : ComponentRenderer, ISceneGraphComponent, IScene
    {
        private SGViewport _viewport;
        private SceneGraphModel _model;
        /// <summary>
        /// Keyed by each entity's NodeId, so registering two entities with the same id makes
        /// Dictionary.Add throw.
        /// </summary>
        protected Dictionary<ulong, ISelectableEntity> _selectableEntities = new Dictionary<ulong, ISelectableEntity>();
        public SceneGraphComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, Core.XmlDataModel.UI.ComponentDefinition definition, Core.XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // Panel visibility events are forwarded to the viewport, in addition to the Show and
            // Hide overrides below.
            PrepareShow += PanelOnPanelShown;
            PrepareHide += PanelOnPanelHidden;

            // creating the SGViewport
            var uiRenderer = _container.Renderer as UIRenderer;
            // The viewport is assigned inside the delegate, which is why the visibility, resize
            // and scene code below tests _viewport for null before using it.
            uiRenderer.UICallDelegate(() =>
            {
                ISGPanelContainer sg;
                // A container that is not itself an ISGPanelContainer is expected to expose one
                // through a public "Scene" property, read here by reflection.
                if (_container is ISGPanelContainer)
                    sg = _container as ISGPanelContainer;
                else
                    sg = _container.GetType().GetProperty("Scene").GetValue(_container) as ISGPanelContainer; // we trust it

                // The viewport takes the component's Name.
                _viewport = sg.CreateViewport(Name);
            });
            _model = new SceneGraphModel(this);
        }


        internal SGViewport Viewport
        {
            get { return _viewport; }
        }

        // Scene properties
        public string Background
        {
            get
            {
                // The getter reads the color directly and converts it to a string with
                // ColorHelper, while the setter parses the string and assigns it inside a UI
                // delegate.
                return ColorHelper.ColorToString(_viewport.Viewport.Background);
            }
            set
            {
                ((UIRenderer)_container.Renderer).UICallDelegate(() => { _viewport.Viewport.Background = ColorHelper.StringToColor(value); });
            }
        }

        public string Background2
        {
            get
            {
                // Works like Background, on the viewport's Background2 color.
                return ColorHelper.ColorToString(_viewport.Viewport.Background2);
            }
            set
            {
                ((UIRenderer)_container.Renderer).UICallDelegate(() => { _viewport.Viewport.Background2 = ColorHelper.StringToColor(value); });
            }
        }

        private void PanelOnPanelHidden(object sender, EventArgs eventArgs)
        {
            ((UIRenderer)_container.Renderer).UICallDelegate(() =>
            {
                if (_viewport != null)
                    _viewport.Hide();
            });
        }

        private void PanelOnPanelShown(object sender, EventArgs eventArgs)
        {
            ((UIRenderer)_container.Renderer).UICallDelegate(() =>
            {
                if (_viewport != null)
                    _viewport.Show();
            });

        }

        /// <summary>
        /// The data object carries a "resize" callback bound to the container, and every call to it
        /// lands in ResizeOnCalled.
        /// </summary>
        protected override Core.UI.DataWebObject InternalCreateData()
        {
            var swo = new SceneGraphWebObject(this._componentWebObject.Name);
            swo.Resize = new CallbackWebObject("resize", _container);
            swo.Resize.Called += ResizeOnCalled;
            return swo;
        }

        private void ResizeOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            ((UIRenderer)_container.Renderer).UICallDelegate(() =>
            {
                try
                {
                    // Args must be a List<object> whose first four items are boxed longs in the
                    // order x, y, width, height. For example, [0, 0, 800, 600] resizes the
                    // viewport to 800 by 600 at the origin.
                    float x = (long)(callbackEventArgs.WebObject.Args as List<object>)[0];
                    float y = (long)(callbackEventArgs.WebObject.Args as List<object>)[1];
                    float w = (long)(callbackEventArgs.WebObject.Args as List<object>)[2];
                    float h = (long)(callbackEventArgs.WebObject.Args as List<object>)[3];

                    // this is called too early, width and height are 0 (or outside the bounderies)
                    if (x < 0 || y < 0 || w <= 0 || h <= 0)
                        return;

                    if (_viewport != null)
                        _viewport.Resize(x, y, w, h);
                }
                catch (Exception ex)
                {
                    // A missing argument or a value that is not a boxed long throws, and the catch
                    // ends the resize with no further effect.
                    var mess = ex.Message;
                }
            });
        }

        public SceneGraphModel Model
        {
            get { return _model; }
        }
        /// <summary>
        /// The viewport is hidden through the UI delegate before the base component hides.
        /// </summary>
        public override void Hide()
        {
            ((UIRenderer)_container.Renderer).UICallDelegate(() =>
            {
                if (_viewport != null)
                    _viewport.Hide();
            });
            base.Hide();
        }

        /// <summary>
        /// The viewport is shown through the UI delegate, and bubbleCall is passed unchanged to the
        /// base Show.
        /// </summary>
        public override void Show(bool bubbleCall = true)
        {
            ((UIRenderer)_container.Renderer).UICallDelegate(() =>
            {
                if (_viewport != null)
                    _viewport.Show();
            });
            base.Show(bubbleCall);
        }

        public IGraphicsCollection Scene
        {
            get
            {
                // The scene is fetched once and cached. If the viewport was still null, _scene
                // stays null and the next read tries again.
                if (_scene == null)
                {
                    ((UIRenderer)_container.Renderer).UICallDelegate(() =>
                    {
                        if (_viewport != null)
                        {
                            _scene = _viewport.GetScene(this);
                        }
                    });
                }
                return _scene;
            }
        }

        private IGraphicsCollection _scene;

        public void RegisterSelectableEntity(ISelectableEntity entity)
        {
            _selectableEntities.Add(entity.NodeId, entity);
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public ISelectableEntity GetSelectableEntityById(ulong id)
        {
            if (_selectableEntities.ContainsKey(id))
                return _selectableEntities[id];
            else
                return null;
        }

        public IWorldPoint CreateWorldPoint(double x, double y, double z)
        {
            return new WorldPoint(x, y, z);
        }

        /// <summary>
        /// Static fields, so one debug tree and one property dialog are shared by every instance.
        /// Both are created by DebugInit and used by all the static handlers below.
        /// </summary>
        static TreeComponentRenderer _tree;
        static DialogComponentRenderer propDlg;

        /// <summary>
        /// Runs once per type and adds the init and action callbacks under the key "SceneGraph".
        /// The debug panel calls DebugInit before Debug, ShowNodeProperties or the tree handlers
        /// use _tree or propDlg.
        /// </summary>
        static SceneGraphComponentRenderer()
        {
            DebugToolsPanel.AdditionalDebugToolsInit.Add("SceneGraph", DebugInit);
            DebugToolsPanel.AdditionalDebugToolsAction.Add("SceneGraph", Debug);
        }

        /// <summary>
        /// The "ActionAndPropertyLayout" layout supplies the "Properties" and "Actions" components
        /// that this method and the selection handlers later look up by name.
        /// </summary>
        static void DebugInit(DebugToolsPanel debugPanel)
        {
            propDlg = debugPanel.AddIndependantComponent("dialogComponent", "createEntityDialog", true) as DialogComponentRenderer;
            propDlg.HeightType = Interfaces.UserInterface.ComponentLengthType.FitToContent;
            propDlg.AddCSSProperty("background-color", "#414042");
            propDlg.Title = "Edit...";
            propDlg.Width = 200;
            propDlg.SetLayout(UIFactories.GetLayoutDefinitionByName("ActionAndPropertyLayout"));
            propDlg.ShowHeader = false;
            propDlg.CloseWhenClickOutside = true;
            propDlg.Modal = false;
            propDlg.Resizable = false;
            propDlg.Animation = Interfaces.UserInterface.DialogAnimation.Slide;
            propDlg.Opacity = 0.9;

            var prop = propDlg.GetComponent<PropertiesComponentRenderer>("Properties");
            prop.WidthType = Interfaces.UserInterface.ComponentLengthType.Fixed;
            prop.Width = 100;
            prop.HeightType = Interfaces.UserInterface.ComponentLengthType.FitToContent;
            prop.AddCSSProperty("background-color", "transparent");
            prop.LabelColor = "#FFF";
            prop.OneLineDisplay = false;

            var actions = propDlg.GetComponent<ComponentListComponentRenderer>("Actions");
            actions.Alignment = Interfaces.UserInterface.Components.ComponentListAlignment.OneLineLeft;
            actions.SetOffset(5, 5);

            var tabs = debugPanel.GetComponent<TabsComponent>("Tabs");
            // The tree is added to the debug panel's tabs at index 0 under the caption
            // "SceneGraph", with dragging and dropping enabled.
            _tree = tabs.AddTab<TreeComponentRenderer>("SceneGraph", "treeComponent", 0, true);
            _tree.AllowDrag(true);
            _tree.AllowDrop(true);
            _tree.ItemSelected += _tree_ItemSelected;
            _tree.ItemDragged += _tree_ItemDragged;
        }
        static void _tree_ItemDragged(ITreeComponent sender, DraggedItemEventArgs args)
        {
            // Only drops inside a target are handled, and both the dragged item and the target
            // must carry scene-graph Nodes.
            if (args.DropPosition != Interfaces.UserInterface.DropPosition.Inside) return;
            
            if (args.DragNode.Tag is Node && args.DropNode.Tag is Node)
            {
                var dragNode = args.DragNode.Tag as Node;
                var dropNode = args.DropNode.Tag as Node;
                
                // The old parent comes from the dragged tree item's parent. The node is detached
                // from it before being attached to the drop target.
                var parent = args.DragNode.Parent.Tag as Node;
                // A node cannot be moved onto itself or into its own subtree.
                if (IsSelfOrDescendant(dragNode, dropNode)) return;
                parent.Detach(dragNode);
                dropNode.Attach(dragNode);

            }
        }

        /// <summary>
        /// Depth-first walk over a node's children, which foreach enumerates. For example, dragging
        /// A onto its child B finds B under A and returns true, so the move is refused.
        /// </summary>
        private static bool IsSelfOrDescendant(Node node, Node target)
        {
            if (node == target)
                return true;
            foreach (var child in node)
                if (IsSelfOrDescendant(child, target))
                    return true;
            return false;
        }

        /// <summary>
        /// Builds one tree item per entity, with its hash code as the id and its type name as the
        /// caption. It recurses into entities that are themselves graphics collections.
        /// </summary>
        static void CreateEntityNodes(IGraphicsCollection coll, ITreeNode parent)
        {
            foreach (var entity in coll.Entities)
            {
                var node = _tree.CreateTreeNode(entity.GetHashCode().ToString(), "");
                node.Caption = entity.GetType().Name;
                node.Tag = entity;
                parent.AddChild(node);
                if (entity is IGraphicsCollection)
                    CreateEntityNodes(entity as IGraphicsCollection, node);
            }
        }

        /// <summary>
        /// Each node is enumerated as its own children, so the recursion mirrors the whole node
        /// hierarchy under parent.
        /// </summary>
        static void CreateNodeNodes(IEnumerable<Node> nodes, ITreeNode parent)
        {
            foreach (var n in nodes)
            {
                var node = _tree.CreateTreeNode(n.GetHashCode().ToString(), "");
                node.Caption = n.GetType().Name + ": " + n.Name;
                node.Tag = n;
                parent.AddChild(node);
                CreateNodeNodes(n, node);
            }
        }

        /// <summary>
        /// The Actions list is hidden and cleared each time. Only a Viewport node gets an "Add
        /// Viewport" button, whose Tag carries the node to Button_ButtonClicked.
        /// </summary>
        static void ShowNodeProperties(Node node)
        {
            List<ISimProperty> pp = new List<ISimProperty>();
            ComponentListComponentRenderer l = propDlg.GetComponent<ComponentListComponentRenderer>("Actions");
            l.IsVisible = false;
            l.ClearComponents();
            if (node is Viewport)
            {
                ButtonComponentRenderer addButton = l.AddComponent<ButtonComponentRenderer>("buttonComponent", "AddViewport");
                addButton.BackgroundColor = "#0094FF";
                addButton.UsedBackgroundColor = ColorHelper.GetDarkerColor(addButton.BackgroundColor, 0.2f);
                addButton.Caption = "Add Viewport";
                addButton.Tag = node;
                addButton.ButtonClicked += Button_ButtonClicked;
                l.IsVisible = true;
            }
            l.Refresh();

            int index = 0;
            // Only properties that can be both read and written are listed. The index is
            // incremented before use, so the first property gets 1.
            foreach (var p in node.GetType().GetProperties())
            {
                if (p.CanWrite && p.CanRead)
                {
                    ISimProperty prop = new PropertyInfoWrapper(node, p, index += 1);
                    pp.Add(prop);
                }
            }
            propDlg.GetComponent<PropertiesComponentRenderer>("Properties").SetProperties(pp);
            propDlg.GetComponent("Properties").Refresh();
            // position the box at current mouse location
            propDlg.SetPosition(propDlg.Container.LastMouseX, propDlg.Container.LastMouseY, Interfaces.UserInterface.DialogAlignement.BottomRight);
            propDlg.Show(true);
        }

        /// <summary>
        /// Builds a subtree under the clicked viewport. A movable viewport vp1 holds lighting, a
        /// render style and a camera, plus a fixed inset vp2 at 10,10 sized 80 by 80 pixels. The
        /// inset lights a triad that is bound to the same camera.
        /// </summary>
        static void Button_ButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs e)
        {
            var viewport = (sender as ButtonComponentRenderer).Tag as Viewport;
            NodeFactory factory = new NodeFactory();
            Camera cam = factory.Create<Camera>();
            cam.AutoFitChildren = true;
            cam.AutoCenterChildren = true;
            Light l1 = factory.Create<Light>();
            l1.Position = new Vector4(10, 10, 20, 0);
            l1.Specular = Melmedex.Utilities.Palette.Black;
            l1.Diffuse = Melmedex.Utilities.Palette.White;
            RenderStyle rs = factory.Create<RenderStyle>();
            rs.Color = new Melmedex.Utilities.Color(119, 119, 102, 255);
            rs.ColorMap.Gradient = true;
            rs.Attach(cam);

            Lighting lm = factory.Create<Lighting>();
            lm.BothSides = true;
            lm.Ambient = new Vector4(0.3, 0.3, 0.3, 1);
            // The same light l1 is attached to both lighting nodes, lm here and lt below.
            lm.Lights.Attach(l1);
            lm.Attach(rs);

            Triad triad = factory.Create<Triad>();
            triad.Camera = cam;
            Lighting lt = factory.Create<Lighting>();
            lt.BothSides = true;
            lt.Ambient = new Vector4(0.3, 0.3, 0.3, 1);
            lt.Lights.Attach(l1);
            lt.Attach(triad);

            Viewport vp2 = factory.Create<Viewport>();
            vp2.Dimensions = RelativeViewport.FromPixels(10, 10, 80, 80);
            vp2.Movable = false;
            vp2.Resizable = false;
            vp2.AllowProjectionChange = false;
            vp2.Attach(lt);

            Viewport vp1 = factory.Create<Viewport>();
            // model space
            vp1.Background = new Melmedex.Utilities.Color(255, 255, 255, 255);
            vp1.Background2 = new Melmedex.Utilities.Color(255, 255, 255, 255);
            vp1.Movable = true;
            vp1.Resizable = true;
            vp1.AlwaysShowTitlebar = true;
            vp1.AllowProjectionChange = true;
            vp1.Attach(lm);
            vp1.Attach(vp2);

            // The new viewport vp1 becomes a child of the viewport stored in the button's Tag.
            viewport.Attach(vp1);
        }

        /// <summary>
        /// The dialog is hidden first. A Node tag is passed to ShowNodeProperties, and any other
        /// non-entity tag leaves the dialog hidden.
        /// </summary>
        static void _tree_ItemSelected(ITreeComponent sender, TreeItemSelectedEventArgs args)
        {
            propDlg.Hide();

            IGraphicsEntity e = args.Node.Tag as IGraphicsEntity;
            if (e == null)
            {
                if (args.Node.Tag is Melviren.SceneGraph.Nodes.Node)
                    ShowNodeProperties(args.Node.Tag as Melviren.SceneGraph.Nodes.Node);
                return;
            }

            List<ISimProperty> pp = new List<ISimProperty>();
            int index = 0;
            // Unlike ShowNodeProperties, every public property is wrapped here and then filtered
            // by its Visible flag rather than by read and write access.
            foreach (var p in e.GetType().GetProperties())
            {
                var prop = new PropertyInfoWrapper(e, p, index += 1);
                if (prop.Visible)
                    pp.Add(prop);
                // give translucency a slider
                if (prop.Name == "Translucency")
                {
                    prop.Attributes.SetValue("presentation", "slider");
                    prop.Attributes.SetValue("min", "0");
                    prop.Attributes.SetValue("max", "1");
                }
            }

            propDlg.GetComponent<PropertiesComponentRenderer>("Properties").SetProperties(pp);
            propDlg.GetComponent("Properties").Refresh();
            // position the box at current mouse location
            propDlg.SetPosition(propDlg.Container.LastMouseX, propDlg.Container.LastMouseY, Interfaces.UserInterface.DialogAlignement.BottomRight);
            propDlg.Show(true);
        }

        /// <summary>
        /// Rebuilds the whole tree on each call under a new hidden root. Every scene graph
        /// component on the current panel gets two children: its graphics entities and its node
        /// hierarchy.
        /// </summary>
        static void Debug(DebugToolsPanel debugPanel, ButtonComponentRenderer button)
        {
            var graphicsRenderers = (debugPanel.MainContainer.CurrentPanel as PanelComponentRenderer).GetComponentsOfType("sceneGraphComponent");
            var root = _tree.CreateTreeNode("SceneGraphs", "");
            _tree.SetTreeRoot(root);
            _tree.HideRootNode(true);
            foreach (var r in graphicsRenderers)
            {
                var node = _tree.CreateTreeNode("GraphicsEntities: " + r.Name, "");
                node.Caption = "GraphicsEntities: " + r.Name;
                node.Tag = r;
                root.AddChild(node);
                var gr = r as Melmedex.ACT.Interfaces.UserInterface.Components.ISceneGraphComponent;
                CreateEntityNodes(gr.Scene, node);

                node = _tree.CreateTreeNode("Nodes: " + r.Name, "");
                node.Caption = "Nodes: " + r.Name;
                // The Tag is the root Viewport node inside the component's SGViewport, and its
                // children are listed below it.
                node.Tag = (r as SceneGraphComponentRenderer).Viewport.Viewport;
                root.AddChild(node);
                // the root Viewport
                Viewport vp = (r as SceneGraphComponentRenderer).Viewport.Viewport;
                CreateNodeNodes(vp, node);
            }
            _tree.Refresh();
        }
    }
}
