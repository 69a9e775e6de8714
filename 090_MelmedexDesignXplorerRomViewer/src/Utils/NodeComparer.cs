using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Mesh;

namespace Melmedex.DesignXplorer.RomViewer.Utils
{
    /// <summary>
    /// Compare two nodes given their Id.
    /// </summary>
    public class NodeComparer : IComparer<INode>
    {
        /// <summary>
        /// Neither argument may be null, because Id is read straight from each node.
        /// </summary>
        public int Compare(INode first, INode second)
        {
            return first.Id.CompareTo(second.Id);
        }
    }
}
