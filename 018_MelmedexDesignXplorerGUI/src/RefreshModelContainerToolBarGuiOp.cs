/*
 * The toolbar form of the Refresh operation, registered as DXRefresh for the data, table, property
 * and chart views and for tabs of the listed DesignXplorer sources. It inherits the visibility
 * checks and the refresh command from the base class. It only sets the displayed label before
 * handing over to the base.
 */
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;

namespace Melmedex.DesignXplorer.GUI
{
	/// <summary>
	/// GUI operation for Refreshing Response Surface Container.
	/// </summary>
	[GuiOperation("DXRefresh", ImageName = "refresh", AllowNestedOperations = true),
        ApplicableView("Data"), ApplicableView("TabularDataView"),
        ApplicableView("Property"), ApplicableView("Charts"),
        ApplicableView(TabSourceType = "Project"),
        ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:DOE"),
        ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface"),
        ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:Optimization"),
        ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:Evaluate"),
        ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:Correlation"),
        ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:SixSigma"),
        ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel"),
        ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:RomBuilder"),
        Visibility(AttributeOptions.Visible | AttributeOptions.Enabled | AttributeOptions.Checked),
        ToolbarButton(Priority = 3.3f)]
	public class RefreshModelContainerToolBarGuiOp : RefreshModelContainerBaseGuiOp
	{

	    public override void GuiItemCallBack(GuiInformationContext context)
		{
		    // The label is set before the base call and whatever the outcome, so the button shows
		    // the formatted Refresh text even when the base later leaves it hidden or disabled.
		    context.Text = Message.Format("Refresh");
			// Unlike the context-menu variant, there is no early return for hidden items, so the
			// base checks run on every callback.
			base.GuiItemCallBack(context);
		}
	}
}
