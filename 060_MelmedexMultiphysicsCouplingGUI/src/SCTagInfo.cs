/*
 * Carries the information behind one selectable outline item: its parent item, node type, data
 * reference, and a state with descriptive text. Selection handling reads DataReference and skips
 * items where it is null.
 */
namespace Melmedex.MultiphysicsCoupling.GUI
{
    using Melmedex.Core.DataModel;
    using Melmedex.ProjectSchematic;
    using Melmedex.MultiphysicsCoupling.GUI.Models;

    internal class SCTagInfo
    {
        internal SCTagInfo(SCTagInfo parent, SCTreeNodeType type, DataReference dataReference, State state, string stateInfo)
        {
            this.Parent = parent;
            this.NodeType = type;
            this.DataReference = dataReference;
            this.State = state;
            this.StateInfo = stateInfo;
        }

        internal SCTagInfo Parent { get; set; }

        internal SCTreeNodeType NodeType { get; set; }

        internal DataReference DataReference { get; set; }

        internal State State { get; set; }

        internal string StateInfo { get; set; }
    }
}
