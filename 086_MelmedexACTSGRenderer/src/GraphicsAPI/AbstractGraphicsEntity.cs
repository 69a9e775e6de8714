namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    using Melviren.SceneGraph;
    using Melviren.SceneGraph.Nodes;

    using Melmedex.ACT.Interfaces.Graphics;
    using Melmedex.ACT.Interfaces.Graphics.Entities;
    using Melmedex.Utilities;

    using System.Collections.Generic;

    /// <summary>
    /// Class that represents an IGraphicsEntity
    /// </summary>
    public abstract class AbstractGraphicsEntity : IGraphicsEntity, ITransformable
    {
        /// <summary>
        /// All entities of one collection share its factory and unique id counter.
        /// </summary>
        private GraphicsCollection _graphicsCollection;
        private readonly RenderStyle _rs;
        private readonly Node _root;
        private readonly Transformation3D _transformation3D;
        /// <summary>
        /// The default colour is packed as 0xRRGGBB; 0x777766 gives red 0x77, green 0x77, blue
        /// 0x66.
        /// </summary>
        private int _color = 0x777766;
        /// <summary>
        /// The alpha byte is kept as 0 to 255 here, while the public Translucency property works in
        /// 0.0 to 1.0.
        /// </summary>
        private int _translucency = 255;
        /// <summary>
        /// Holds every suspension not yet resumed; the entity counts as suspended while this list
        /// is non-empty.
        /// </summary>
        private readonly List<SuspendController> _controllers = new List<SuspendController>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractGraphicsEntity" /> class.
        /// </summary>
        /// <param name="graphics">The graphicsCollection node.</param>
        protected AbstractGraphicsEntity(GraphicsCollection graphics)
        {
            _graphicsCollection = graphics;
            // The transform is the entity root, and the render style is created under it, so
            // colour, visibility and transformation all act on one subtree.
            Transform root = _graphicsCollection.Factory.Create<Transform>();
            _root = root;
            _rs = _graphicsCollection.Factory.Create<RenderStyle>(_root);
            // Unpacks 0xRRGGBB into bytes, for example 0x777766 becomes (119, 119, 102), with the
            // translucency as alpha.
            _rs.Color = new Color((byte)((_color & 0xFF0000) >> 16), (byte)((_color & 0x00FF00) >> 8), (byte)(_color & 0x0000FF), (byte)_translucency);
            // Five stops from blue through cyan, green and yellow to red, with gradient on;
            // Contour3D copies these colours into its own colour map.
            Color[] colors = { new Color(0, 0, 255, 255), new Color(0, 255, 255, 255), new Color(0, 255, 0, 255), new Color(255, 255, 0, 255), new Color(255, 0, 0, 255) };
            _rs.ColorMap.Colors = colors;
            _rs.ColorMap.Gradient = true;
            _transformation3D = new Transformation3D(root);
        }

        /// <summary>
        /// Gets the <see cref="GraphicsCollection"/>.
        /// </summary>
        /// <value>The <see cref="GraphicsCollection"/>.</value>
        protected internal GraphicsCollection GraphicsCollection => _graphicsCollection;

        /// <summary>
        /// Gets the root node.
        /// </summary>
        /// <value>The root node.</value>
        public Node RootNode => _root;

        /// <summary>
        /// Attaches the entity to the graphics collection.
        /// </summary>
        public void Attach()
        {
            // The entity is added to the collection before OnAttached runs, so overrides can rely
            // on being in the collection.
            _graphicsCollection.AddEntity(this);
            OnAttached();
        }

        /// <summary>
        ///  Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Specifies that the entity should be highlighted.
        /// </summary>
        /// <param name="color">Color in the RGB format 0xRRGGBB.</param>
        /// <param name="translucency">Value ranging from 0 (totally transparent) to 255 (opaque).</param>
        public void Highlight(int color, int translucency)
        {
            // Only the render style colour changes; _color and _translucency keep their values,
            // which is what lets Unhighlight restore them.
            _rs.Color = new Color((byte)((color & 0xFF0000) >> 16), (byte)((color & 0x00FF00) >> 8), (byte)(color & 0x0000FF), (byte)translucency);
        }

        /// <summary>
        /// Gets the render style node.
        /// </summary>
        /// <value>The render style.</value>
        protected RenderStyle RenderStyle => _rs;

        /// <summary>
        /// Called when this instance is attached.
        /// </summary>
        protected internal virtual void OnAttached()
        {
        }

        /// <summary>
        /// Gets the new unique identifier.
        /// </summary>
        /// <returns>A new unique identifier.</returns>
        protected int GetNewUniqueId()
        {
            // Ids come from the collection, so they are unique across all entities in it, not only
            // within this one.
            return GraphicsCollection.GetNewUniqueId();
        }

        /// <summary>
        /// Specifies that the entity should no longer be highlighted.
        /// </summary>
        public void Unhighlight()
        {
            // Rebuilds the colour from the stored fields, which discards any highlight colour.
            _rs.Color = new Color((byte)((_color & 0xFF0000) >> 16), (byte)((_color & 0x00FF00) >> 8), (byte)(_color & 0x0000FF), (byte)_translucency);
        }

        /// <summary>
        /// Removes this instance of the graphical object.
        /// </summary>
        public virtual void Delete()
        {
            // Only the root is detached from the entities root node; the entity is not removed
            // from the collection's entity list here.
            _graphicsCollection.EntitiesRootNode.Detach(_root);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AbstractGraphicsEntity" /> is visible.
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public virtual bool Visible
        {
            get
            {
                return _rs.Enabled;
            }

            set
            {
                _rs.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value representing the line weight.
        /// </summary>
        /// <value>The line weight in pixels.</value>
        public virtual int LineWeight
        {
            get
            {
                throw new System.NotImplementedException();
            }

            set
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Gets or sets the translucency.
        /// </summary>
        /// <value>The translucency value ranging from 0.0 (totally translucent) to 1.0 (opaque).</value>
        public virtual double Translucency
        {
            get
            {
                return _translucency / 255.0;
            }

            set
            {
                // Scaled to 0 to 255 and truncated, for example 0.5 gives 127 and reads back as
                // about 0.498. Values outside 0.0 to 1.0 wrap when cast to a byte.
                _translucency = (int)(value * 255);
                _rs.Color = new Color((byte)((_color & 0xFF0000) >> 16), (byte)((_color & 0x00FF00) >> 8), (byte)(_color & 0x0000FF), (byte)_translucency);
            }
        }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>The color value in hexadecimal 0xRRVVBB.</value>
        public virtual int Color
        {
            get
            {
                return _color;
            }

            set
            {
                // Setting the colour also clears an active highlight, because the render style
                // colour is rebuilt from the stored fields.
                _color = value;
                _rs.Color = new Color((byte)((_color & 0xFF0000) >> 16), (byte)((_color & 0x00FF00) >> 8), (byte)(_color & 0x0000FF), (byte)_translucency);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AbstractGraphicsEntity" /> has depth test.
        /// </summary>
        /// <value><c>true</c> if depth test; otherwise, <c>false</c>.</value>
        public virtual bool DepthTest
        {
            get
            {
                throw new System.NotImplementedException();
            }

            set
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is 3d
        /// </summary>
        /// <value><c>true</c> if this instance is 3d; otherwise, <c>false</c>.</value>
        public virtual bool Is3D
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is 2d.
        /// </summary>
        /// <value><c>true</c> if this instance is a 2D; otherwise, <c>false</c>.</value>
        public virtual bool Is2D
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Gets the transformation.
        /// </summary>
        /// <value>
        /// A <see cref="ITransformation3D"/>.
        /// </value>
        public virtual ITransformation3D Transformation3D => _transformation3D;

        /// <summary>
        /// Gets the suspend controllers.
        /// </summary>
        /// <value>The suspend controllers.</value>
        protected List<SuspendController> SuspendControllers => _controllers;

        /// <summary>
        /// Suspends this instance.
        /// </summary>
        /// <returns>The <see cref="ISuspendController"/>.</returns>
        public ISuspendController Suspend()
        {
            // Each call returns its own controller; a redraw happens each time one of them
            // resumes.
            var controller = new SuspendController();
            controller.Resumed += SuspendControllerOnResumed;
            _controllers.Add(controller);
            return controller;
        }

        /// <summary>
        /// Forces the resume.
        /// </summary>
        public void ForceResume()
        {
            // With no pending controllers this does nothing, not even a redraw.
            if (_controllers.Count > 0)
            {
                // Handlers are detached first so that later Resumed events from these controllers
                // do not touch the cleared list.
                foreach (SuspendController suspendController in _controllers)
                {
                    suspendController.Resumed -= SuspendControllerOnResumed;
                }

                _controllers.Clear();

                this.Redraw();
            }
        }

        private void SuspendControllerOnResumed(object sender, System.EventArgs eventArgs)
        {
            // The sender is always a controller created by Suspend, since only those are
            // subscribed.
            var resumedController = (SuspendController)sender;
            // Unsubscribing makes a second Resumed from the same controller a no-op.
            resumedController.Resumed -= SuspendControllerOnResumed;
            _controllers.Remove(resumedController);

            // A redraw follows every resume, even while other controllers are still pending.
            this.Redraw();
        }

        /// <summary>
        /// Redraws this instance.
        /// </summary>
        public abstract void Redraw();
    }
}
