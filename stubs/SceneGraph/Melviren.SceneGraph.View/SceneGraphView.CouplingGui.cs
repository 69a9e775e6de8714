// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System;
using System.Linq;

namespace Melviren.SceneGraph.View
{
    /// <summary>A workspace view that shows a scene (a viewport and the nodes under it); it draws nothing.</summary>
    public partial class SceneGraphView : Melmedex.UI.Views.View, IDisposable
    {
        [Flags]
        public enum CreationFlags
        {
            None = 0
        }

        public delegate string ToolTipDelegate(HitRecord record);

        public SceneGraphView(string name, CreationFlags flags) : this(name)
        {
            Flags = flags;
        }

        public CreationFlags Flags { get; private set; }

        public ToolTipDelegate TooltipDelegate { get; set; }

        public bool IsDisposed { get; private set; }

        /// <summary>Drops the picked items of the type from the view's selection.</summary>
        public void ClearSelection<T>()
        {
            foreach (object item in Selected.OfType<T>().Cast<object>().ToList()) Selected.Remove(item);
        }

        public void Dispose()
        {
            Bind = null;
            IsDisposed = true;
        }
    }
}
