/*
 * Declares three Preview GUI operations that all derive from PreviewModelContainerBaseGuiOp and
 * differ mainly in where their attributes place them: a toolbar button, an outline context-menu
 * entry on meta-model nodes, and a project schematic context-menu entry for DOE and Correlation
 * containers. The two context-menu variants override GuiItemCallBack so that an item already
 * hidden when the callback starts stays hidden and skips the base checks. The schematic variant
 * also overrides Invoke: after the inherited Execute succeeds, it makes sure the DesignXplorer
 * workpage exists and then activates it for the inherited _container.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Workspaces;

namespace Melmedex.DesignXplorer.GUI
{
	/// <summary>
	/// GUI operation for Previewing Response Surface.
	/// </summary>
    [GuiOperation("Preview", ImageName = "Preview", AllowNestedOperations = true),
        ApplicableView("TabularDataView"), ApplicableView("Data"), ApplicableView("Charts"), ApplicableView("Property"),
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
	ToolbarButton(Priority = 3.1f)]
	public class PreviewModelContainerToolBarGuiOp : PreviewModelContainerBaseGuiOp
	{
	
    }

    /// <summary>
	/// GUI operation for Previewing Response Surface Container on the Outline Node
	/// </summary>
    [GuiOperation("Preview", ImageName = "Preview", AllowNestedOperations = true),
        ApplicableView("Data"),
        Visibility(AttributeOptions.Visible | AttributeOptions.Enabled | AttributeOptions.Checked),
        ContextMenuEntry(Priority = 12.1f),
        ToggleVisibility(typeof(DXMetaModelNodeTag))]
    public class PreviewModelContainerContextMenuOutlineGuiOp : PreviewModelContainerBaseGuiOp
    {
        /// <summary>
        /// determine visibility
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // Visibility was already cleared before this callback runs, so returning here leaves
            // the item hidden without running the base class checks.
            if (!context.Visible)
            {
                return;
            }
            
            base.GuiItemCallBack(context);
        }
    }

    /// <summary>
	/// GUI operation for Previewing Response Surface Container on the Schematics Node
	/// </summary>
    [GuiOperation("Preview ...", ImageName = "Preview", AllowNestedOperations = true),
        ApplicableView("ProjectSchematic"),
        Visibility(AttributeOptions.Visible | AttributeOptions.Enabled | AttributeOptions.Checked),
        ContextMenuEntry(Priority = 53.05f),
        ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:DOE"), ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:Correlation")]
    public class PreviewModelContainerContextMenuSchematicGuiOp : PreviewModelContainerBaseGuiOp
    {
        /// <summary>
        /// make new workpage handler
        /// </summary>
        /// <param name="context"></param>
        public override void Invoke(GuiOperationContext context)
        {
            // Execute is inherited, and nothing is done to the workpage unless it returns true.
            if (Execute(context))
            {
                // Creating the workpage only when it is missing avoids a second one with the same
                // name, and ActivateWorkpage below needs it to exist.
                if (!Workspace.WorkpageExists("DesignXplorerWorkpage"))
                {
                    // this means there is no workpage present so a new one is to be created first
                    Workspace.CreateWorkpage("DesignXplorerWorkpage", Workspace.CommonViews);
                }
                // activate the show uisummary workpage
                Workspace.ActivateWorkpage("DesignXplorerWorkpage", _container, "DesignXplorer_MagicKey");
            }
        }
        /// <summary>
        /// determine visibility
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // This is the same guard as the outline variant: a hidden item stays hidden and the
            // base checks are skipped.
            if (!context.Visible)
            {
                return;
            }
            
            base.GuiItemCallBack(context);
        }
    }
}
