/*
 * Adds a default "Edit..." context-menu entry to the project schematic that starts CFD-Post for
 * the selected CFD analysis container. GuiItemCallBack shows the entry only when the selection
 * resolves to a container of that entity type. Invoke resolves the same container again, shows a
 * busy status while EditResultsAnalysisInvoker runs and waits, then clears that status.
 */
namespace Melmedex.CFX.CFDPost.Commands
{
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.View;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Interfaces;
    using Melmedex.Core.Locale;
    using Melmedex.CFX.CFDPost.Data;
    using static Melmedex.CFX.CFDPost.CFDPostAddin;

    [GuiOperation("Edit...", ImageName = "CFDPost", AllowNestedOperations = true), Visibility(AttributeOptions.AllowCategoryGui | AttributeOptions.AllowComponentGui | AttributeOptions.AllowContainerGui | AttributeOptions.ExcludeLegacySolverTypes), ToggleVisibility(typeof(CFDResultsSource))]
    [ContextMenuEntry(Priority=50f, IsDefault=true)]
    public class EditResultsAnalysisGui : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            ProjectSchematicView schemaView = context.View as ProjectSchematicView;

            // Nothing happens outside a schematic view, or when the selected component is reported
            // as a sharing slave.
            if ((schemaView != null) && !context.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
            {
                var container = UIHelpers.GetSelectedContainerByEntityType(
                        context.View, 
                        context.Project, 
                        "Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer");

                if (container != null)
                {
                    // Update the status bar
                    schemaView.Workspace.SetStatus(ToString(),
                        Message.Format("Starting {0}...", "CFD-Post"), schemaView.Images["busy"]);
                    try
                    {
                        EditResultsAnalysisInvoker.InvokeAndWait(context.CommandContext, container, true);
                    }
                    finally
                    {
                        // Runs in finally, so the busy message keyed by ToString() is removed even
                        // when the invoker throws.
                        schemaView.Workspace.ClearStatus(ToString());
                    }
                }
            }
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = UIHelpers.GetSelectedContainerByEntityType(
                        guiInformation.View,
                        guiInformation.QueryContext.Project,
                        "Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer") != null;
        }
    }
}
