namespace Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.Models
{
using Melmedex.Core.DataModel;
using Melmedex.MultiphysicsCoupling.GUI.Models;
using Melmedex.UI.Views;

/// <summary>
/// Implements utility methods that operate on CouplingSystemTreeModel.
/// </summary>
internal static class SCTreeModelUtils
{
    /// <summary>
    /// Utility method for adding node to Coupling System Tree.
    /// </summary>
    /// <param name="parent">Parent node.</param>
    /// <param name="type">Node type.</param>
    /// <param name="dataReference">Data object reference.</param>
    /// <param name="displayText">Display text.</param>
    /// <param name="icon">Icon.</param>
    /// <param name="readOnly">Read only attribute.</param>
    /// <returns>Tree node info.</returns>
    internal static TreeNodeInfo AddNode(SCTagInfo parent, SCTreeNodeType type, DataReference dataReference, string displayText, string icon, bool readOnly)
    {
        // The short overload creates a node with no state icon or tooltip, in the up-to-date
        // state, with empty state info.
        return AddNode(parent, type, dataReference, displayText, icon, readOnly, null, null, Melmedex.ProjectSchematic.State.UpToDate, string.Empty);
    }

    /// <summary>
    /// Utility method for adding node to Coupling System Tree.
    /// </summary>
    /// <param name="parent">Parent node.</param>
    /// <param name="type">Node type.</param>
    /// <param name="dataReference">Data object reference.</param>
    /// <param name="displayText">Display text.</param>
    /// <param name="icon">Icon.</param>
    /// <param name="readOnly">Read only attribute.</param>
    /// <param name="stateIcon">Icon for the state.</param>
    /// <param name="toolTipText">Tool tip text.</param>
    /// <param name="state">The state.</param>
    /// <param name="stateInfo">The state info.</param>
    /// <returns>Tree node info.</returns>
    internal static TreeNodeInfo AddNode(SCTagInfo parent, SCTreeNodeType type, DataReference dataReference, string displayText, string icon, bool readOnly, string stateIcon, string toolTipText, Melmedex.ProjectSchematic.State state, string stateInfo)
    {
        // Every node gets the read-only background color, whether or not readOnly is set.
        TreeNodeInfo node = new TreeNodeInfo(parent, icon)
        {
            Tag = new SCTagInfo(parent, type, dataReference, state, stateInfo),
            DisplayText = displayText,
            ReadOnly = readOnly,
            BackColor = TableView.ReadOnlyCellColor,
        };

        // A null or empty state icon or tooltip leaves the node's default value in place.
        if (!string.IsNullOrEmpty(stateIcon))
        {
            node.StateImage = stateIcon;
        }

        if (!string.IsNullOrEmpty(toolTipText))
        {
            node.ToolTipText = toolTipText;
        }

        return node;
    }
}
}
