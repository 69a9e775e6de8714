using System;

namespace Melmedex.ACT.SGRenderer
{
    /// <summary>
    ///  ISelectableEntity is an interface that provides a mechanism for the renderer
    ///  to return a pick to an entity object.
    /// </summary>
    public interface ISelectableEntity
    {
        /// <summary>
        ///  Retrieves the scene graph NodeId of the visual that was picked. This is used to
        ///  identify the object that was picked.
        ///  
        ///  For some renderers, this is a shape node of the visual.
        /// </summary>
        UInt64 NodeId { get; }

        /// <summary>
        /// OnSelected is called when the event associated with this node is selected.
        /// </summary>
        /// <param name="selectedNode">An object containing the selected node.</param>
        void OnSelected(SelectedNode selectedNode);
    }
}
