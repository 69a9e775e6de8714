// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System;
using System.Threading;
using Melviren.SceneGraph.Core;
using Melviren.SceneGraph.Nodes;

namespace Melviren.SceneGraph
{
    /// <summary>A toolkit window that shows a scene through its renderer.</summary>
    public partial class Window : Melmedex.UI.Toolkit.Window
    {
        private static long nextHandle = 0x2000;
        private readonly WindowRenderer renderer = new WindowRenderer();

        public Window() { Handle = new IntPtr(Interlocked.Increment(ref nextHandle)); }

        /// <summary>The window's native handle (a number of its own here).</summary>
        public IntPtr Handle { get; private set; }

        public WindowRenderer Renderer { get { return renderer; } }
    }

    /// <summary>Draws a bound scene in a window and reports picks and selection changes to its callbacks.</summary>
    public partial class WindowRenderer
    {
        public IContextCallback ContextCallback { get; set; }
        public IUICallback UICallback { get; set; }
        public Nodes.SceneGraph Scene { get; private set; }
        public SceneCapabilities Capabilities { get; private set; }

        public event EventHandler OnNodeEvent;

        public void Bind(Nodes.SceneGraph scene, SceneCapabilities capabilities)
        {
            Scene = scene;
            Capabilities = capabilities;
        }

        /// <summary>Reports that the node was picked.</summary>
        public void Pick(Node node)
        {
            OnNodeEvent?.Invoke(node, new Events.PickedArgs());
        }
    }
}
