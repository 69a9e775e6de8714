/*
 * Opens the ACT workflow designer layout. On the first call, when no "ACTWorkflowBuilder" view
 * exists yet, Invoke creates a builder pane and a properties pane, each holding its view. It then
 * defines "ACTBuilderLayout" with the toolbox docked to the left of the builder and the properties
 * pane below it. On later calls it only re-initializes the two existing views. Both paths activate
 * the layout and give the properties view a fresh WorkflowTableModel, and GuiItemCallBack offers
 * the operation only from the Toolbox, builder or properties views.
 */
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.UI;

namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    using UI = Melmedex.UI;

    [UI.Attributes.GuiOperation("Define new workflow...", IsNestableOperation = true,
        AllowNestedOperations = false), UI.Attributes.Visibility(UI.Attributes.AttributeOptions.All)]
    public class DefineNewWorkflowOperation : UI.Interfaces.IGuiOperation, UI.Interfaces.IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// These are pane names passed to CreateCustomerPane. They are separate from the view names
        /// that GetView looks up.
        /// </summary>
        public const string builderPaneName = "ACTBuilderPane";
        public const string propertyPaneName = "ACTBuilderPropertiesPane";

        public void Invoke(UI.GuiOperationContext context)
        {
            UI.Workspaces.Workspace workspace = context.Workspace;
            UI.Views.View builderView = workspace.GetView("ACTWorkflowBuilder");
            UI.Views.View toolboxView = workspace.GetView("Toolbox");
            UI.Views.View propertyView = workspace.GetView("ACTWorkflowProperties");

            // Existence of the builder view is the only test. When it is found, both views are
            // taken as already created by an earlier call.
            if (builderView == null)
            {
                // The builder pane can dock but cannot be minimized or floated. Its header hides
                // the close, pin, restore, arrange and drop-down controls, so the user cannot
                // close the preview.
                UI.Toolkit.WindowManager.Pane builderPane = workspace.PanesBuilder.CreateCustomerPane(workspace, builderPaneName);
                {
                    builderPane.ShowHeader = true;
                    builderPane.AllowDocking = true;
                    builderPane.AllowMinimized = false;
                    builderPane.AllowFloating = false;
                    builderPane.AcceptFocus = true;

                    UI.Toolkit.WindowManager.WindowHeader builderPaneHeader = builderPane.Header;

                    builderPaneHeader.CloseVisible = false;
                    builderPaneHeader.AuxDropDownVisible = false;
                    builderPaneHeader.PinVisible = false;
                    builderPaneHeader.Active = true;
                    ((UI.Toolkit.Control)builderPaneHeader).Enabled = true;
                    builderPaneHeader.ArrangeVisible = false;
                    builderPaneHeader.RestoreVisible = false;
                    ((UI.Toolkit.Control)builderPaneHeader).Visible = true;
                    builderPaneHeader.MinimizeVisible = false;
                    builderPaneHeader.DropDownVisible = false;
                    builderPaneHeader.Text = "Workflow Preview";
                }
                // The view must be added to the pane before ActivateControl is given its Control.
                builderView = new Schematic.UI.WorkflowBuilderView("ACTWorkflowBuilder");
                workspace.AddViewToPane(builderPane, builderView);
                builderPane.ActivateControl(builderView.Control);
                
                UI.Toolkit.WindowManager.Pane propertyPane = workspace.PanesBuilder.CreateCustomerPane(workspace, propertyPaneName);
                {
                    propertyPane.ShowHeader = true;
                    propertyPane.AllowDocking = true;
                    propertyPane.AllowMinimized = false;
                    propertyPane.AllowFloating = false;
                    propertyPane.AcceptFocus = true;

                    UI.Toolkit.WindowManager.WindowHeader propertyPaneHeader = propertyPane.Header;

                    // Unlike the builder pane, the properties pane shows a close button in its
                    // header.
                    propertyPaneHeader.CloseVisible = true;
                    propertyPaneHeader.AuxDropDownVisible = false;
                    propertyPaneHeader.PinVisible = false;
                    propertyPaneHeader.Active = true;
                    ((UI.Toolkit.Control)propertyPaneHeader).Enabled = true;
                    propertyPaneHeader.ArrangeVisible = false;
                    propertyPaneHeader.RestoreVisible = false;
                    ((UI.Toolkit.Control)propertyPaneHeader).Visible = true;
                    propertyPaneHeader.MinimizeVisible = false;
                    propertyPaneHeader.DropDownVisible = false;
                    propertyPaneHeader.Text = "Properties";
                }
                propertyView = new Schematic.UI.WorkflowPropertiesView("ACTWorkflowProperties");
                workspace.AddViewToPane(propertyPane, propertyView);
                propertyPane.ActivateControl(propertyView.Control);

                // The layout is rooted on the builder pane. The toolbox is docked to its left with
                // a size argument of 0.15, and the properties pane is docked below it with 0.25.
                UI.Toolkit.WindowManager.Layout bringLayout = workspace.PanesBuilder.CreateNewLayout("ACTBuilderLayout",
                    builderPane);
                bringLayout.Add(workspace.PageManager.ToolboxPane, builderPane,
                    UI.Toolkit.WindowManager.WindowDockLocation.Left, 0.15f
                    );
                bringLayout.Add(propertyPane, builderPane,
                    UI.Toolkit.WindowManager.WindowDockLocation.Bottom, 0.25f
                    );
            }
            else
            {
                // On repeat calls the existing views are reset for the workspace instead of being
                // created again.
                builderView.InitializeForWorkspace();
                propertyView.InitializeForWorkspace();
            }

            // The layout is activated by name on every call. On the first call this works only
            // because the layout was defined just above.
            UI.Workspaces.Workspace.ActivateLayout("ACTBuilderLayout", "", Message.Format("ACT Workflow Designer"), null);

            // A new model is assigned on every call, replacing whatever the properties view was
            // showing.
            propertyView.Model = new Schematic.UI.WorkflowTableModel();
        }

        public void GuiItemCallBack(UI.GuiInformationContext context)
        {
            // The operation starts hidden and disabled. A null View leaves it that way, and only
            // the three named views enable it.
            context.Enabled = false;
            context.Visible = false;

            if (context.View != null)
            {
                if (context.View.Name == "Toolbox" || context.View.Name == "ACTWorkflowBuilder"
                    || context.View.Name == "ACTWorkflowProperties")
                {
                    context.Enabled = true;
                    context.Visible = true;
                }
            }
        }

        #endregion
    }
}
