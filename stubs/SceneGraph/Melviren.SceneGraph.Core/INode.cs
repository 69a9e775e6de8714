// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System.Runtime.InteropServices;

namespace Melviren.SceneGraph.Core
{
    /// <summary>The engine's side of a node, as the native libraries hand it over.</summary>
    [ComImport]
    [Guid("6A1F3C2E-4B7D-4E1A-9C55-0D3E2F6A7B81")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INode
    {
        long Id();

        /// <summary>The node and the nodes under it, as text (what the graphics library writes to a file).</summary>
        [return: MarshalAs(UnmanagedType.LPStr)]
        string Save();

        /// <summary>Takes the properties and the nodes under it from text that Save gave.</summary>
        void Load([In, MarshalAs(UnmanagedType.LPStr)] string text);
    }
}
