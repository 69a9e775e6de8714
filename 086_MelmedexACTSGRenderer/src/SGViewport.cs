/*
 * Handle for one view created inside a SceneWindow. It keeps the view's viewport, camera and root
 * node, and forwards Show, Hide and Resize to the window, which attaches or detaches the viewport
 * under its top-level viewport or sets its pixel dimensions. GetScene asks the window for a
 * graphics collection grouped under this view's camera.
 */
using Melviren.SceneGraph.Core;
using Melviren.SceneGraph.Properties;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Messages;
using Melviren.SceneGraph;
using Melviren.SceneGraph.Nodes;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.Utilities;

namespace Melmedex.ACT.SGRenderer
{
    public class SGViewport
    {
        private SceneWindow _scene;
        private Viewport _viewport;
        private Camera _camera;
        private SceneGraph _rootNode;

        public SGViewport(string name, SceneWindow scene, Viewport viewport, Camera camera, SceneGraph rootNode)
        {
            Name = name;
            _scene = scene;
            _viewport = viewport;
            _camera = camera;
            _rootNode = rootNode;
        }

        internal Viewport Viewport
        {
            get { return _viewport; }
        }

        internal Camera Camera
        {
            get { return _camera; }
        }

        internal SceneGraph RootNode
        {
            get { return _rootNode; }
        }

        public string Name { get; private set; }

        public void Show()
        {
            _scene.ShowViewport(_viewport);
        }

        public void Hide()
        {
            _scene.HideViewport(_viewport);
        }

        /// <summary>
        /// x and y are measured from the window's top-left corner; SceneWindow.ResizeViewport flips
        /// y.
        /// </summary>
        public void Resize(float x, float y, float width, float height)
        {
            _scene.ResizeViewport(_viewport, x, y, width, height);
        }

        /// <summary>
        /// Each call registers the scene with the window again and creates a new group.
        /// </summary>
        public IGraphicsCollection GetScene(IScene scene)
        {
            return _scene.GetGraphicsCollection(scene, _camera);
        }
    }
}
