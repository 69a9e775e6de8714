/*
 * Groups graphics entities under one render-style node in the scene graph and applies color,
 * translucency, visibility and highlighting to the whole group. The constructor attaches a
 * RenderStyle to the given root node and uses it as the entity root. Under it hangs a topology
 * filter that stays hidden until the first Geometry3D arrives. Entities and child collections
 * share one list, so highlighting recurses into child collections and Clear deletes everything in
 * the list. Suspending and resuming refresh save and restore the root's enabled flag, and file
 * reads and writes reach the root's non-public Model property through reflection.
 */
using System;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Core;
using Melviren.SceneGraph.Nodes;
using Melmedex.ACT.Core.UI.Presentations;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.SGRenderer.Utilities;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ITransformable = Melmedex.ACT.Interfaces.Graphics.ITransformable;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
	public class GraphicsCollection : IGraphicsCollection, ISelectableCollection
    {
        /// <summary>
        /// Node factory that creates the render style, the filter and child groups; entities such
        /// as Geometry3D also use it through Factory.
        /// </summary>
        protected NodeFactory _factory;
        private IFactory3D _factory3d;
        /// <summary>
        /// The render style this collection owns; it is also EntitiesRootNode, so color, Visible
        /// and suspension all act on this one node.
        /// </summary>
        protected RenderStyle _rs;
        protected IScene _scene;
        protected Node _parentNode;
        private SceneGraph _sceneGraphNode;
        private TopologyFilter _topologyFilter;
        /// <summary>
        /// Source of the ids handed out by GetNewUniqueId, which Geometry3D uses to map its
        /// topology back to geo entities.
        /// </summary>
        private UniqueIdGenerator _uniqueIdGenerator;

        public Node EntitiesRootNode { get; private set; }

        /// <summary>
        /// The color comes from the _color and _translucency field initialisers, which run before
        /// this constructor body.
        /// </summary>
        public GraphicsCollection(IScene scene, Node rootNode, SceneGraph sceneGraphNode)
        {
            _parentNode = rootNode;
            _sceneGraphNode = sceneGraphNode;
            _scene = scene;
            _factory = new NodeFactory();
            _factory3d = new Factory3D(this);
            _rs = _factory.Create<RenderStyle>();
            // The packed 0xRRGGBB int is split by masking and shifting, so 0x336699 gives red
            // 0x33, green 0x66 and blue 0x99; _translucency supplies the fourth byte.
            _rs.Color = new Melmedex.Utilities.Color((byte)((_color & 0xFF0000) >> 16), (byte)((_color & 0xFF00) >> 8), (byte)(_color & 0xFF), (byte) _translucency);
            _rs.ColorMap.Gradient = true;
            rootNode.Attach(_rs);
            EntitiesRootNode = _rs;
            _rs.PointPattern = PointPattern.XCross;
            _rs.PointSize = 10;
            _uniqueIdGenerator = new UniqueIdGenerator();
            // Each collection has one topology filter, which every Geometry3D in it reads through
            // the TopologyFilter property; picking and interaction are on, but the filter starts
            // hidden.
            _topologyFilter = _factory.Create<TopologyFilter>("model.main.filter");
            _topologyFilter.IncludeFaces = true;
            _topologyFilter.IncludeEdges = true;
            _topologyFilter.IncludeVertices = true;
            _topologyFilter.EnablePicking = true;
            _topologyFilter.Interactive = true;
            _topologyFilter.Visible = false;
            EntitiesRootNode.Attach(_topologyFilter);
        }
        
        public IScene Scene {
            get { return _scene; }
        }

        public SceneGraph SceneGraphNode {
            get { return _sceneGraphNode; }
        }
        /// <summary>
        /// Every collection, child collections included, builds its own generator in its
        /// constructor.
        /// </summary>
        internal int GetNewUniqueId()
        {
            return _uniqueIdGenerator.MakeNewId();
        }


        public IList<IGraphicsEntity> Entities { get { return _entities; } }
        /// <summary>
        /// Registers selectable entities with the scene, shows the filter when the first Geometry3D
        /// arrives, and attaches the entity's root node under the render style before adding the
        /// entity to the list.
        /// </summary>
        public void AddEntity(AbstractGraphicsEntity entity)
        {
            if (entity is ISelectableEntity)
            {
                _scene.RegisterSelectableEntity(entity as ISelectableEntity);
            }
            // The check runs before the Add, so it is true only for the first Geometry3D; later
            // ones leave the filter as it is.
            if (!_entities.Exists(item => item is Geometry3D) && entity is Geometry3D)
            {
                _topologyFilter.Visible = true;
            }
            EntitiesRootNode.Attach(entity.RootNode);
            _entities.Add(entity);
        }

        public string Name { get; set; }

        public IGraphicsEntity FindEntityByName(string name)
        {
            return _entities.FirstOrDefault(e => e.Name == name);
        }

        public IGraphicsCollection CreateChildCollection()
        {
            // The child gets its own Group from the node factory, with its own render style and
            // filter under it, and it sits in _entities so that Highlight, Unhighlight and Clear
            // reach it.
            Group childRootGroup = _factory.Create<Group>(EntitiesRootNode);
            GraphicsCollection childCollection = new GraphicsCollection(_scene, childRootGroup, _sceneGraphNode);
            _entities.Add(childCollection);
            return childCollection;
        }

        /// <summary>
        /// Recolors this render style, then pushes the same color to primitive entities and,
        /// recursively, to child collections; other entity kinds are left alone. The stored _color
        /// does not change, so Unhighlight can restore it.
        /// </summary>
        public void Highlight(int color, int translucency)
        {
            _rs.Color = new Melmedex.Utilities.Color((byte)((color & 0xFF0000) >> 16), (byte)((color & 0xFF00) >> 8), (byte)(color & 0xFF), (byte)translucency);
            foreach (var entity in Entities)
            {
                if ((entity as PrimitiveGraphicsEntity) != null)
                {
                    (entity as PrimitiveGraphicsEntity).Highlight(color, translucency);
                }
                else if (entity is GraphicsCollection)
                {
                    (entity as GraphicsCollection).Highlight(color, translucency);
                }
            }
        }

        /// <summary>
        /// Rebuilds the render-style color from _color and _translucency and recurses the same way
        /// Highlight does.
        /// </summary>
        public void Unhighlight()
        {
            _rs.Color = new Melmedex.Utilities.Color((byte)((_color & 0xFF0000) >> 16), (byte)((_color & 0xFF00) >> 8), (byte)(_color & 0xFF), (byte)_translucency);
            foreach (var entity in Entities)
            {
                if ((entity as PrimitiveGraphicsEntity) != null)
                {
                    (entity as PrimitiveGraphicsEntity).Unhighlight();
                }
                else if (entity is GraphicsCollection)
                {
                    (entity as GraphicsCollection).Unhighlight();
                }
            }
        }

        public NodeFactory Factory {
            get { return _factory; }
        }

        public IFactory3D Factory3D {
            get { return _factory3d; }
        }

        public IFactory2D Factory2D {
            get { throw new NotImplementedException(); }
        }
        
        /// <summary>
        /// Deletes every entity, child collections included, and then empties the list.
        /// </summary>
        public void Clear()
        {
            foreach (var entity in _entities)
            {
                entity.Delete();
            }
            _entities.Clear();
        }

        public void Remove(IGraphicsEntity graphicsEntity)
        {
            throw new NotImplementedException();
        }

        public void Remove(IGraphicsCollection collection)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Detaches the render style, and with it every entity under it, from the parent node.
        /// </summary>
        public void Delete()
        {
            _parentNode.Detach(_rs);
        }

        /// <summary>
        /// While refresh is suspended, the getter reports and the setter records the saved state
        /// instead of touching _rs, so ResumeRefresh applies the latest value.
        /// </summary>
        public virtual bool Visible { get { return _suspended ? _enabledBeforeSuspend : _rs.Enabled; } set { if (_suspended) _enabledBeforeSuspend = value; else _rs.Enabled = value; } }

        public int LineWeight {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Stored on a 0 to 255 scale: setting 0.5 gives (int)127.5 = 127, and the getter returns
        /// 127/255 ≈ 0.498. The render-style color is rebuilt at once.
        /// </summary>
        public virtual double Translucency {
            get { return _translucency/255.0; }
            set {
                _translucency =(int)(value*255);
                _rs.Color = new Melmedex.Utilities.Color((byte)((_color & 0xFF0000) >> 16), (byte)((_color & 0xFF00) >> 8), (byte)(_color & 0xFF), (byte) _translucency);

            }
        }

        /// <summary>
        /// Current unhighlighted and unselected color represented as RGB
        /// </summary>
        public virtual int Color {
            get { return _color; }
            // Setting the value recolors immediately with the current translucency, and the new
            // value is also what Unhighlight restores.
            set {
                _color = value;
                _rs.Color = new Melmedex.Utilities.Color((byte)((_color & 0xFF0000) >> 16), (byte)((_color & 0xFF00) >> 8), (byte)(_color & 0xFF), (byte) _translucency);
            }
        }

        public bool DepthTest {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
        public bool Is3D {
            get { throw new NotImplementedException(); }
        }
        public bool Is2D {
            get { throw new NotImplementedException(); }
        }

        public ITransformation3D Transformation3D {
            get { throw new NotImplementedException(); }
        }

        protected List<IGraphicsEntity> _entities = new List<IGraphicsEntity>();
        /// <summary>
        /// The starting color for the collection, which Unhighlight restores until Color is set.
        /// </summary>
        protected int _color = 7829350;
        protected int _translucency = 255;
        private bool _enabledBeforeSuspend = true;
        private bool _suspended;
        
        /// <summary>
        /// Only the first call saves the current enabled flag, so repeated calls keep the state
        /// from before suspension; the node stays disabled until ResumeRefresh.
        /// </summary>
        public void SuspendRefresh()
        {
            if (!_suspended)
                _enabledBeforeSuspend = EntitiesRootNode.Enabled;
            _suspended = true;
            EntitiesRootNode.Enabled = false;
        }

        /// <summary>
        /// The saved flag is restored only while suspended, so a call without a prior
        /// SuspendRefresh changes nothing.
        /// </summary>
        public void ResumeRefresh()
        {
            if (_suspended)
                EntitiesRootNode.Enabled = _enabledBeforeSuspend;
            _suspended = false;
        }


        public event EventHandler ChildSelected;

        /// <summary>
        /// Called by Geometry3D.OnSelected once a pick has been resolved; it raises ChildSelected
        /// with this collection as the sender.
        /// </summary>
        public void OnChildSelected()
        {
            if (ChildSelected != null)
            {
                ChildSelected(this, new EventArgs());
            }
        }

        public TopologyFilter TopologyFilter { get { return _topologyFilter; } }

        /// <summary>
        /// Reflection fetches the root node's non-public instance Model property; the model is read
        /// from the file, and then the root node is touched.
        /// </summary>
        public void ReadFromFile(string fileName)
        {
            var propertyInfo = EntitiesRootNode.GetType().GetProperty("Model",
                BindingFlags.NonPublic | BindingFlags.Instance);
            SceneWindow.ReadFromFile(fileName, propertyInfo.GetValue(EntitiesRootNode, null) as INode);
            EntitiesRootNode.Touch();
        }

        /// <summary>
        /// Uses the same reflected Model property and writes that node to the file.
        /// </summary>
        public void WriteToFile(string fileName)
        {
            var propertyInfo = EntitiesRootNode.GetType().GetProperty("Model",
                BindingFlags.NonPublic | BindingFlags.Instance);
            INode model = propertyInfo.GetValue(EntitiesRootNode, null) as INode;
                  SceneWindow.WriteToFile(fileName, model);
        }
    }
}
