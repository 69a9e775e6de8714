/*
 * The context-menu form of the Refresh operation in the Data view, limited by its attributes to
 * meta-model outline nodes of the listed DesignXplorer container types. It inherits the refresh
 * command and the schematic checks, and only adds a guard to the visibility callback.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;

namespace Melmedex.DesignXplorer.GUI
{
	/// <summary>
	/// GUI operation for Refreshing Response Surface Container.
	/// </summary>
	[GuiOperation("Refresh", ImageName = "refresh", AllowNestedOperations = true),
        ApplicableView("Data"),
        Visibility(AttributeOptions.Visible | AttributeOptions.Enabled | AttributeOptions.Checked),
		ContextMenuEntry(Priority = 12.3f),
		ToggleVisibility(typeof(DXMetaModelNodeTag)), 

		ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:DOE"),
        ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface"), ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:Optimization"),

        ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:Correlation"),
        ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:SixSigma"),
        ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:RomBuilder")]
	public class RefreshModelContainerContextMenuGuiOp : RefreshModelContainerBaseGuiOp
	{
	    /// <summary>
	    /// Returns early when the item is already hidden, so the base class schematic and selection
	    /// queries run only for entries that are still candidates.
	    /// </summary>
	    public override void GuiItemCallBack(GuiInformationContext context)
		{
		    if (!context.Visible)
		    {
		        return;
		    }
			base.GuiItemCallBack(context);
		}
	}
}
