// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System;

namespace Melviren.SceneGraph.Events
{
    /// <summary>A node was picked; the sender is the node.</summary>
    public partial class PickedArgs : EventArgs
    {
    }
}

namespace Melviren.SceneGraph.Events.Cursor
{
    /// <summary>The pointer's shape changed.</summary>
    public partial class CursorChangeEventArgs : EventArgs
    {
    }
}
