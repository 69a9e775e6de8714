// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System.Runtime.InteropServices;

namespace Melviren.SceneGraph.Core
{
    /// <summary>The engine's side of a node, as the native libraries hand it over.</summary>
    [ComVisible(true)]
    [Guid("6A1F3C2E-4B7D-4E1A-9C55-0D3E2F6A7B81")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INode
    {
        long Id();
    }
}
