namespace Melmedex.DesignXplorer.GUI
{
    using Melmedex.UI.Attributes;

    /// <summary>
    /// Gui operation implementation to clear generated data on a Design Exploration component from the toolbar
    /// </summary>
    [GuiOperation("Clear Generated Data", ImageName = "clear", AllowNestedOperations = true)]
    [VisibilityAttribute(AttributeOptions.InProject | AttributeOptions.InRemote | AttributeOptions.Licensed)]
    [ApplicableViewAttribute("Data")]
    [ApplicableViewAttribute("TabularDataView")]
    [ApplicableViewAttribute("Property")]
    [ApplicableViewAttribute("Charts")]
    [ApplicableViewAttribute(TabSourceType = "Project")]
    [ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:DOE")]
    [ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:Optimization")]
    [ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:SixSigma")]
    [ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")]
    [ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:Correlation")]
    [ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:Evaluate")]
    [ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:RomBuilder")]
    [ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel")]
    [ToolbarButton(Priority = 3.2f)]
    public class ClearGeneratedDataModelContainerToolBarGuiOp : ClearGeneratedDataModelContainerBaseGuiOp
    {
    }
}
