namespace Melmedex.DesignXplorer.GUI
{
    using Melmedex.UI.Attributes;

    /// <summary>
    /// Gui operation implementation to clear generated data on a Design Exploration component from the context menu
    /// </summary>
    [VisibilityAttribute(AttributeOptions.InProject | AttributeOptions.InRemote | AttributeOptions.Licensed)]
    [GuiOperation("Clear Generated Data", ImageName = "clear", AllowNestedOperations = true)]
    [ApplicableViewAttribute("Data")]
    [ContextMenuEntry(Priority = 12.2f)]
    [ToggleVisibility(typeof(DXMetaModelNodeTag))]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:DOE")]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:Correlation")]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:RomBuilder")]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:Optimization")]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:SixSigma")]
    public class ClearGeneratedDataModelContainerContextMenuGuiOp : ClearGeneratedDataModelContainerBaseGuiOp
    {
        /// <summary>Method calld to initialize the connection with the operation</summary>
        /// <param name="context">Gui context</param>
        public override void GuiItemCallBack(UI.GuiInformationContext context)
        {
            // When the framework has already hidden the item for this node or container type, the
            // base visibility checks are skipped. Otherwise the base could set Visible to true.
            if (!context.Visible)
            {
                return;
            }

            base.GuiItemCallBack(context);
        }
    }
}
