/*
 * Builds tree node entries tagged with an SCDetailTag for a detail tree, optionally with a back
 * color and a tooltip. It also creates single-select input option specs from a label array and a
 * value array.
 */
using Melmedex.UI.Views;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure;


namespace Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI.Models
{
    internal static class SCDetailModelUtils
    {
        internal static TreeNodeInfo AddNode(SCDetailTag tag, string displayText, string icon, bool readOnly, Melmedex.Utilities.Color backColor)
        {
            TreeNodeInfo node = new TreeNodeInfo(tag, icon)
            {
                DisplayText = displayText,
                ReadOnly = readOnly,
                BackColor = backColor
            };
            return node;
        }

        /// <summary>
        /// This overload sets no BackColor, so the node keeps whatever back color TreeNodeInfo
        /// starts with.
        /// </summary>
        internal static TreeNodeInfo AddNode(SCDetailTag tag, string displayText, string icon, bool readOnly)
        {
            return new TreeNodeInfo(tag, icon)
            {
                DisplayText = displayText,
                ReadOnly = readOnly
            };
        }

        internal static TreeNodeInfo AddNode(SCDetailTag tag, string displayText, string icon, bool readOnly, Melmedex.Utilities.Color backColor, string toolTipText)
        {
            // Builds the node through the five-argument overload, then adds the tooltip on top of
            // it.
            TreeNodeInfo node = AddNode(tag, displayText, icon, readOnly, backColor);
            // A null or empty tooltip text is skipped, so the node's ToolTipText stays unset.
            if (!string.IsNullOrEmpty(toolTipText))
                node.ToolTipText = toolTipText;
            return node;
        }

        /// <summary>
        /// Neither array is checked here for null or for matching length; both are assigned to the
        /// spec as passed.
        /// </summary>
        internal static Melmedex.Core.DataSpecs.OptionSpec CreateBasicOptionSpec(string[] optionsLables, string[] options)
        {
            Melmedex.Core.DataSpecs.OptionSpec spec = new Melmedex.Core.DataSpecs.OptionSpec();
            // The spec allows only a single selection and is given input access.
            spec.IsMultiSelect = false;
            spec.Access = Melmedex.Core.DataSpecs.SpecAccess.Input;
            spec.OptionLabels = optionsLables;
            spec.Options = options;
            return spec;
        }
    }
}
