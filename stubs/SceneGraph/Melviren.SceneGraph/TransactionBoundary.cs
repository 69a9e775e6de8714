// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System;

namespace Melviren.SceneGraph
{
    /// <summary>Groups changes of the scene so a view draws them once; nothing is drawn here.</summary>
    public sealed partial class TransactionBoundary : IDisposable
    {
        public void Dispose() { }
    }
}
