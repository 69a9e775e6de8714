/*
 * Default context-menu action for a VistaTF Setup container: it refreshes the component that owns
 * the selected container, then brings the Schematic workspace and its Property view forward so the
 * setup can be edited there. Visibility and enabling come from the two container-type attributes,
 * so GuiItemCallBack leaves the context as it is.
 */
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities;

namespace Melmedex.VistaTF.Gui.Gui
{
    [GuiOperation("Edit", ImageName = "vistatf", AllowNestedOperations = true)]
    [ToggleEnablingContainerType("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup")]
    [ToggleVisibilityContainerType("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup")]
    [ApplicableView(ApplicableViews.ProjectSchematic)]
    [ContextMenuEntry(Priority = 1.0f, IsDefault = true)]
    public class EditVistaTFSetup : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext operationContext)
        {
            var dataContainer = GuiAddin.GetSelectedContainerByEntityType(operationContext.View,
                operationContext.Project, "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup");
           
            if (dataContainer == null) return;

            var componentRef = GetComponentsForContainerQuery.InvokeAndWait(operationContext.CommandContext, dataContainer)
                .TryFirst();
                 
            // The refresh waits to complete before the workspace switch, so the Property view
            // shows refreshed data; only the first component found for the container is refreshed.
            RefreshComponentCommand.InvokeAndWait(operationContext.CommandContext, componentRef);

            // activate Project Schematic workspace and Properties view
            Workspace.ActivateWorkspace("Schematic");
            Workspace.ActivateView("Property");               
        }
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
           
        }
    }
}
