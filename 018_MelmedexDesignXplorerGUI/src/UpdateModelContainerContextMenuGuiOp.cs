using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Update Model Edit GUI operation from context menu
    /// </summary>
    [GuiOperation("Update",
                  ImageName = "updateRequired",
                  AllowNestedOperations = true
                  ),
    ApplicableView("Data"),
    Visibility(AttributeOptions.VisibleInNavigationUI | AttributeOptions.VisibleInWorkbench),
    ContextMenuEntry(
        Priority = 12f),
    ToggleVisibility(typeof(DXMetaModelNodeTag))
    ]
    public class UpdateModelContainerContextMenuGuiOp : UpdateModelContainerBaseGuiOp
    {
        /// <summary>
        /// Determines if the Update operation should be visible.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // The toggle-visibility check runs first; if it has hidden the entry, the base enable
            // check is skipped.
            if (!context.Visible)
                return;

            // The base call can only enable the entry, and only for a component that can be
            // updated.
            base.GuiItemCallBack(context);
        }
    }
}
