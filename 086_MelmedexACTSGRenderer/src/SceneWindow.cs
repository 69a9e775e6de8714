/*
 * Hosts a scene-graph render window and routes its picks and selections to the scenes drawn in it.
 * The constructor builds a root scene graph holding one top-level viewport and binds it to the
 * renderer. CreateViewport adds per-view viewports below it, each with its own camera, lighting
 * and axis-triad inset, and GetGraphicsCollection records each scene that asks for a collection.
 * Pick events and selection callbacks look those scenes up by node id and call OnSelected, and the
 * selection callbacks also keep a selected-node list updated through the application's UI
 * delegate. Static Initialize and Uninitialize manage one engine shared by all windows, and
 * whether it exists when a window is built decides which browser the window hosts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Melviren.SceneGraph;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Core;
using Melviren.SceneGraph.Events;
using Melviren.SceneGraph.Events.Cursor;
using Melviren.SceneGraph.Nodes;
using Melviren.SceneGraph.Properties;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit;

namespace Melmedex.ACT.SGRenderer
{
    public class SceneWindow : Melviren.SceneGraph.Window, IContextCallback, IUICallback
    {
        /// <summary>
        /// Shared by every window, created once by Initialize and released by Uninitialize.
        /// </summary>
        private static IConfiguration _config;
        private static ErrorHandler _errorHandler;
        private static Engine _engine;
        /// <summary>
        /// Changed only inside UICallDelegate callbacks, and exposed read-only through
        /// SelectedNodes.
        /// </summary>
        private readonly List<SelectedNode> _selectedNodes;
        private readonly NodeFactory _factory;
        private readonly Viewport _viewport;
        private readonly SceneGraph _rootNode;
        /// <summary>
        /// A BrowserConnector when no engine exists at construction, otherwise a BrowserQt that is
        /// also hosted as _control. In the first case _control stays null.
        /// </summary>
        internal IBrowser _internalBrowser;
        internal Control _control;
        private readonly ApplicationAPI _applicationAPI;
        private Vector3 _lastLocation;

        /// <summary>
        /// The file path is marshalled as a null-terminated ANSI string and the node as a COM
        /// interface pointer.
        /// </summary>
        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void WriteToFile([In, MarshalAs(UnmanagedType.LPStr)] string file, [In, MarshalAs(UnmanagedType.Interface)] INode node);
        [DllImport("Melmedex.ACT.GraphicsLibrary.dll")]
        public static extern void ReadFromFile([In, MarshalAs(UnmanagedType.LPStr)] string file, [In, MarshalAs(UnmanagedType.Interface)] INode node);

        internal Viewport Viewport
        {
            get { return _viewport; }
        }

        /// <summary>
        /// Does nothing while an engine exists. SystemConfig is chosen only when the root
        /// environment variable names an existing directory; a null value or a missing directory
        /// falls back to Config.
        /// </summary>
        public static void Initialize()
        {
            if (_engine == null)
            {
                var path = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
                if (path != null && Directory.Exists(path))
                {
                    _config = new SystemConfig(false);
                }
                else
                {
                    _config = new Config(false);
                }
                _errorHandler = new ErrorHandler();
                _engine = new Engine(_config, _errorHandler);
            }
        }

        /// <summary>
        /// Drops the config and disposes the engine, so a later Initialize builds a fresh one. The
        /// error handler stays until Initialize replaces it.
        /// </summary>
        public static void Uninitialize()
        {
            if (_engine != null)
            {
                _config = null;
                _engine.Dispose();
                _engine = null;
            }
        }

        /// <summary>
        /// Appended to by GetGraphicsCollection and not pruned here. The pick and selection
        /// handlers notify every entry.
        /// </summary>
        protected List<IScene> _scenes = new List<IScene>();

        public SceneWindow(ApplicationAPI application, string name)
        {
            // Without an engine, the browser is a connector tied to this window's native handle
            // and is resized through ResizeContainer. With an engine, a transparent Qt control
            // fills the window and follows its size.
            if (_engine == null)
            {
                _internalBrowser =
                    new BrowserConnector(application, name, ((IntPtr)Handle).ToInt64());
                SizeChanged += Control_SizeChanged;
            }
            else
            {
                SizeChanged += WinOnSizeChanged;
                _internalBrowser = new BrowserQt();
                _control = _internalBrowser as Control;
                _control.Size = Size;
                _control.BackColor = Palette.Transparent;
                Controls.Add(_control);
            }

            BackColor = new Color(65, 64, 66);
            _factory = new NodeFactory();
            var capabilities = _factory.Create<SceneCapabilities>();
            capabilities.TranslucencyFactor = 1.0f;
            capabilities.SilhouetteEnhancementFactor = 0.3f;
            capabilities.DeferredRendering = false;

            _rootNode = _factory.Create<SceneGraph>("rootNode");
            _viewport = _factory.Create<Viewport>("Viewport");
            _viewport.Movable = false;
            _viewport.Resizable = false;
            _viewport.AllowProjectionChange = false;
            _viewport.Background = new Color(65, 64, 66);
            _viewport.Background2 = new Color(65, 64, 66);
            // Per-view viewports from CreateViewport are attached beneath this one, so hiding or
            // showing a view only detaches or reattaches it here.
            _rootNode.Attach(_viewport);

            Renderer.ContextCallback = this;
            Renderer.UICallback = this;
            Renderer.OnNodeEvent += RendererOnOnNodeEvent;
            Renderer.Bind(_rootNode, capabilities);
            _applicationAPI = application;
            _selectedNodes = new List<SelectedNode>();
        }

        /// <summary>
        /// Subscribed only in the connector branch, so the cast to BrowserConnector holds.
        /// </summary>
        private void Control_SizeChanged(object sender, SizeChangedEventArgs args)
        {
            (_internalBrowser as BrowserConnector).ResizeContainer();
        }

        /// <summary>
        /// Cursor changes are ignored. A pick asks each registered scene for an entity matching the
        /// sender's unique node id, and calls OnSelected with null rather than a SelectedNode.
        /// </summary>
        private void RendererOnOnNodeEvent(object sender, System.EventArgs eventArgs)
        {
            if (eventArgs is CursorChangeEventArgs)
            {
                return;
            }
            if (eventArgs is PickedArgs)
            {
                var node = sender as Node;
                if (node != null)
                {
                    foreach (var scene in _scenes)
                    {
                        var selectableEntity = scene.GetSelectableEntityById(node.UniqueNodeId);
                        if (selectableEntity != null)
                        {
                            selectableEntity.OnSelected(null);
                        }
                    }
                }
            }
        }

        public IBrowser Browser
        {
            get { return _internalBrowser; }
        }

        public SceneGraph RootNode
        {
            get { return _rootNode; }
        }

        /// <summary>
        /// Subscribed only in the Qt branch, where _control is set.
        /// </summary>
        private void WinOnSizeChanged(object sender, SizeChangedEventArgs args)
        {
            _control.Size = args.Size;
        }

        /// <summary>
        /// Detaching keeps the viewport and its children intact, so ShowViewport can attach the
        /// same node again.
        /// </summary>
        public void HideViewport(Viewport viewport)
        {
            _viewport.Detach(viewport);
        }

        public void ShowViewport(Viewport viewport)
        {
            _viewport.Attach(viewport);
        }

        /// <summary>
        /// The main viewport holds a lighting that holds a style that holds the camera. It also
        /// holds an inset viewport whose second lighting holds a triad following the same camera,
        /// and both lightings share one light. The new viewport is attached at once and shows until
        /// hidden, and the camera is returned for the caller's group.
        /// </summary>
        public Viewport CreateViewport(string name, out Camera camera)
        {
            camera = _factory.Create<Camera>();
            camera.AutoFitChildren = true;
            camera.AutoCenterChildren = true;

            var sceneLight = _factory.Create<Light>();
            sceneLight.Position = new Vector4(10, 10, 20.0f, 0);
            sceneLight.Specular = Palette.Black;
            sceneLight.Diffuse = Palette.White;

            var style = _factory.Create<RenderStyle>();
            style.Color = new Color(119, 119, 102);
            style.ColorMap.Gradient = true;
            style.Attach(camera);
            var lighting = _factory.Create<Lighting>();
            lighting.BothSides = true;
            lighting.Ambient = new Vector4(0.3, 0.3, 0.3, 1);
            lighting.Lights.Attach(sceneLight);
            lighting.Attach(style);

            var triad = _factory.Create<Triad>();
            triad.Camera = camera;
            triad.ShowLabels = true;
            var lighting2 = _factory.Create<Lighting>();
            lighting2.BothSides = true;
            lighting2.Ambient = new Vector4(0.3, 0.3, 0.3, 1);
            lighting2.Lights.Attach(sceneLight);
            lighting2.Attach(triad);
            var viewport2 = _factory.Create<Viewport>();
            // Fixed 80 by 80 pixel inset, 10 pixels in on both axes.
            viewport2.Dimensions = RelativeViewport.FromPixels(10, 10, 80, 80);
            viewport2.Movable = false;
            viewport2.Resizable = false;
            viewport2.AllowProjectionChange = false;
            viewport2.Attach(lighting2);

            var viewport = _factory.Create<Viewport>(name);
            viewport.Background = new Color(255, 255, 255);
            viewport.Background2 = new Color(255, 255, 255);
            viewport.Movable = false;
            viewport.Resizable = false;
            // Only the main view viewport lets its projection change.
            viewport.AllowProjectionChange = true;
            viewport.Attach(lighting);
            viewport.Attach(viewport2);

            _viewport.Attach(viewport);

            return viewport;
        }

        /// <summary>
        /// y arrives measured from the window's top edge and is turned into the lower edge's
        /// distance from the bottom. With Height 600, y 100 and height 200, FromPixels gets 300.
        /// </summary>
        public void ResizeViewport(Viewport viewport, float x, float y, float width, float height)
        {
            viewport.Dimensions = RelativeViewport.FromPixels(x, this.Height - (y + height), width, height);
        }

        /// <summary>
        /// Records the scene for pick and selection routing, then creates a group under the given
        /// node. SGViewport passes its camera here. The collection receives that group and the
        /// window root.
        /// </summary>
        public Interfaces.Graphics.IGraphicsCollection GetGraphicsCollection(IScene scene, Node rootNode)
        {
            _scenes.Add(scene);
            var group = _factory.Create<Group>(rootNode);
            var graphicsCollection = new GraphicsAPI.GraphicsCollection(scene, group, _rootNode);
            return graphicsCollection;
        }

        #region IContextCallback

        public void ContextChange(string p_nodePath, INode p_modelNode, bool p_hasSubordinate, ulong p_subordinate, bool p_hasContext, ulong p_context, bool p_hasLocation, Vector3 p_location, bool p_hasScreenPos, Pos p_screenPos)
        {
        }

        public void ContextClear()
        {
        }

        #endregion

        #region IUICallback

        /// <summary>
        /// Runs through UICallDelegate. The subordinate id is narrowed to int for the stored entry,
        /// while scenes are looked up by the model node's Id(), and each matching entity receives
        /// the new entry.
        /// </summary>
        public void SelectionAdd(string p_nodePath, INode p_modelNode, bool p_hasSubordinate, ulong p_subordinate, bool p_hasContext, ulong p_context, bool p_hasLocation, Vector3 p_location, bool p_hasScreenPos, Pos p_screenPos)
        {
            _applicationAPI.UICallDelegate(() =>
                                               {
                                                   var selectedEntry = new SelectedNode((int)p_subordinate, p_modelNode, p_location, p_screenPos);

                                                   _selectedNodes.Add(selectedEntry);

                                                   foreach (var scene in _scenes)
                                                   {
                                                       var selectableEntity = scene.GetSelectableEntityById((ulong)p_modelNode.Id());
                                                       if (selectableEntity != null)
                                                       {
                                                           selectableEntity.OnSelected(selectedEntry);
                                                       }
                                                   }
                                               });
        }

        public void SelectionBlockBegin()
        {
        }

        public void SelectionBlockEnd()
        {
        }

        /// <summary>
        /// Goes through the same delegate as adds and removals, the only places the list changes.
        /// </summary>
        public void SelectionClear()
        {
            _applicationAPI.UICallDelegate(() =>
                                               {
                                                   _selectedNodes.Clear();
                                               });
        }

        /// <summary>
        /// Entries match on entity id and node equality only, and location and screen position are
        /// ignored. Every matching entry is removed.
        /// </summary>
        public void SelectionRem(string p_nodePath, INode p_modelNode, bool p_hasSubordinate, ulong p_subordinate, bool p_hasContext, ulong p_context, bool p_hasLocation, Vector3 p_location, bool p_hasScreenPos, Pos p_screenPos)
        {
            _applicationAPI.UICallDelegate(() =>
                                               {
                                                   var selectedEntry = new SelectedNode((int)p_subordinate, p_modelNode, p_location, p_screenPos);

                                                   _selectedNodes.RemoveAll(n => n.SelectedEntityId == selectedEntry.SelectedEntityId && Equals(n.Node, selectedEntry.Node));
                                               });
        }

        public bool OnShowContextMenu(Pos p_pos)
        {
            Log.WriteMessage(String.Format("Location: {0}, {1}, {2}", _lastLocation.x, _lastLocation.y, _lastLocation.z));
            return false;
        }

        #endregion


        /// <summary>
        /// AsReadOnly wraps the live list: callers cannot change it, but they see later additions
        /// and removals.
        /// </summary>
        public IEnumerable<SelectedNode> SelectedNodes
        {
            get { return _selectedNodes.AsReadOnly(); }
        }
    }

    /// <summary>
    /// Immutable record of one selection: entity id, model node, world location and screen
    /// position.
    /// </summary>
    public class SelectedNode
    {
        private readonly INode _node;
        private readonly Core.Math.Vector3D _location;
        private readonly Core.Math.Point2D _screenPosition;
        private readonly int _selectedEntityId;

        public SelectedNode(int selectedEntityId, INode node, Core.Math.Vector3D location, Core.Math.Point2D screenPosition)
        {
            _selectedEntityId = selectedEntityId;
            _node = node;
            _location = location;
            _screenPosition = screenPosition;
        }

        /// <summary>
        /// Converts the scene-graph Vector3 and Pos into Core.Math types, so stored entries hold
        /// only Core.Math values.
        /// </summary>
        public SelectedNode(int selectedEntityId, INode node, Vector3 location, Pos screenPosition)
        {
            _selectedEntityId = selectedEntityId;
            _node = node;
            _location = new Core.Math.Vector3D(location.x, location.y, location.z);
            _screenPosition = new Core.Math.Point2D(screenPosition.x, screenPosition.y);
        }

        public int SelectedEntityId
        {
            get { return _selectedEntityId; }
        }

        public INode Node
        {
            get { return _node; }
        }

        public Core.Math.Vector3D Location
        {
            get { return _location; }
        }

        public Core.Math.Point2D ScreenPosition
        {
            get { return _screenPosition; }
        }
    }
}
