#if RELEASE
using System.Diagnostics.CodeAnalysis;
#endif
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using UIManager = Melmedex.UI.UIManager;
using UI = Melmedex.UI;


namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Update GUI operation from toolbar
    /// </summary>
    [GuiOperation("DXUpdate",
                  ImageName = "updateRequired",
                  AllowNestedOperations = true
                  )
    ]
    [ApplicableView("TabularDataView")]
    [ApplicableView("Charts")]
    [ApplicableView(TabSourceType = "Project")]
    [ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:DOE")]
    [ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")]
    [ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:Optimization")]
    [ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:Evaluate")]
    [ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:Correlation")]
    [ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:SixSigma")]
    [ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel")]
    [ApplicableView(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:RomBuilder")]
    [ApplicableView("Property")]
    [ApplicableView("Data")]
    [ToolbarButton(Priority = 3f)]
    [Visibility(AttributeOptions.VisibleInNavigationUI | AttributeOptions.VisibleInWorkbench)]
    public class UpdateModelContainerToolBarGuiOp : UpdateModelContainerBaseGuiOp
    {
        /// <summary>
        /// Determines if the Update operation should be visible.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            ProjectSchematicView schematic = DefinedGuiItemCallback(context);

            if (schematic != null && context.Visible)
            {
                IComponentSelection component = schematic.GetSingleUISelection<IComponentSelection>();
                if (component != null && component.IsSharingSlave())
                {
                    context.Visible = false;
                }
            }

            if (!context.Visible)
                return;

            context.Text = Message.Format("Update");

            base.GuiItemCallBack(context);
        }
    }
}
