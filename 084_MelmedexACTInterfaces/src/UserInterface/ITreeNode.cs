/*
 * Declares a tree node that links to its parent, its children and its owning ITreeComponent, and
 * carries a caption, tooltip, icon and tag. A node can be repositioned through index-based
 * insertion or through MoveTo with a DropPosition.
 */
using System.Collections.Generic;

using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// API to Define Node used to populate a TreeComponent
    /// </summary>
    public interface ITreeNode
    {
        string Id { get; set; }

        string Caption { get; set; }

        string Tooltip { get; set; }

        IEnumerable<ITreeNode> Children { get; }

        void AddChild(ITreeNode node);

        object Tag { get; set; }

        string Icon { get; set; }

        int IconSize { get; set; }

        /// <summary>
        /// Parent and TreeComponent are both settable, so neither is fixed when the node is
        /// created.
        /// </summary>
        ITreeNode Parent { get; set; }

        void Delete();

        void RemoveChild(ITreeNode node);

        int GetIndex();

        void AppendChild(int position, ITreeNode node);

        ITreeComponent TreeComponent { get; set; }

        void MoveTo(ITreeNode dropNode, DropPosition position);
    }
}
