/*
 * Holds a tree of graphics entities for a WebGL component. The root Scene and each child made by
 * CreateChildCollection share the same component, and each child keeps its parent so that Delete
 * can detach it. Name lookup, highlighting and clearing walk only the entities in these lists. The
 * factory and transformation members throw NotSupportedException, so entities have to be added
 * through Entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Graphics.Entities;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// The graphics of a WebGL component: a tree of collections of entities. The component shows
    /// geometry given with SetGeoData; it has no factory of its own to draw new entities.
    /// </summary>
    public class Scene : IGraphicsCollection
    {
        /// <summary>
        /// Direct children only, in insertion order; child collections are Scene objects stored
        /// here too, which is how the tree nests.
        /// </summary>
        private readonly List<IGraphicsEntity> _entities = new List<IGraphicsEntity>();
        private readonly Scene _parent;

        public Scene(WebGLComponentRenderer component)
            : this(component, null)
        {
        }

        private Scene(WebGLComponentRenderer component, Scene parent)
        {
            Component = component;
            _parent = parent;
            // Every child collection is named "Collection", so FindEntityByName with that name
            // returns the first child collection met in the walk.
            Name = parent == null ? "Scene" : "Collection";
            Visible = true;
        }

        public WebGLComponentRenderer Component { get; private set; }

        public string Name { get; private set; }

        public IList<IGraphicsEntity> Entities
        {
            get { return _entities; }
        }

        /// <summary>
        /// Searches depth first and returns the first match: each entity's own name is tested
        /// before the walk descends into it. Example: with child A (a collection holding "x") and
        /// then child B named "x", the "x" inside A is returned. Returns null when nothing matches.
        /// </summary>
        public IGraphicsEntity FindEntityByName(string name)
        {
            foreach (IGraphicsEntity entity in _entities)
            {
                if (entity.Name == name)
                    return entity;
                var collection = entity as IGraphicsCollection;
                IGraphicsEntity found = collection == null ? null : collection.FindEntityByName(name);
                if (found != null)
                    return found;
            }
            return null;
        }

        public IGraphicsCollection CreateChildCollection()
        {
            var child = new Scene(Component, this);
            _entities.Add(child);
            return child;
        }

        public IFactory3D Factory3D
        {
            get { throw new NotSupportedException(); }
        }

        public IFactory2D Factory2D
        {
            get { throw new NotSupportedException(); }
        }

        public void Clear()
        {
            _entities.Clear();
        }

        public void Remove(IGraphicsEntity graphicsEntity)
        {
            _entities.Remove(graphicsEntity);
        }

        public void Remove(IGraphicsCollection collection)
        {
            _entities.Remove(collection);
        }

        /// <summary>
        /// A child removes itself, with its whole subtree, from its parent's list; the root has no
        /// parent, so it empties itself instead.
        /// </summary>
        public void Delete()
        {
            if (_parent != null)
                _parent.Remove((IGraphicsCollection)this);
            else
                Clear();
        }

        public bool Visible { get; set; }

        public int LineWeight { get; set; }

        public double Translucency { get; set; }

        public int Color { get; set; }

        public bool DepthTest { get; set; }

        public bool Is3D
        {
            get { return true; }
        }

        public bool Is2D
        {
            get { return false; }
        }

        public void Highlight(int color, int translucency)
        {
            // Iterates over a copy, so an entity that changes this list while highlighting does
            // not break the loop.
            foreach (IGraphicsEntity entity in _entities.ToList())
                entity.Highlight(color, translucency);
        }

        public void Unhighlight()
        {
            foreach (IGraphicsEntity entity in _entities.ToList())
                entity.Unhighlight();
        }

        public ITransformation3D Transformation3D
        {
            get { throw new NotSupportedException(); }
        }
    }
}
