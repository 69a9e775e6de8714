/*
 * Orders mesh elements by ascending Id using the Id's own CompareTo; a null argument throws.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Mesh;

namespace Melmedex.DesignXplorer.RomViewer.Utils
{
    class ElementComparer : IComparer<IElement>
    {
        public int Compare(IElement first, IElement second)
        {
            return first.Id.CompareTo(second.Id);
        }
    }
}
