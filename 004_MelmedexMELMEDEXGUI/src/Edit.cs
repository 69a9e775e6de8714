/*
 * Defines the default "Edit..." context-menu entry for setup cells in the schematic view. Invoking
 * it opens the setup workpage for the selected container, creating the workpage with the basic
 * views the first time.
 */
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.MELMEDEX.GUI
{
    /// <summary>
    /// Defines the _Edit_ gui operation.
    /// </summary>
    [Visibility(AttributeOptions.SystemSchematicSelected | AttributeOptions.TargetRequired)]
    [Validation(10003)]
    [ContextMenuEntry(Priority = 1F, IsDefault = true)]
    [GuiOperation("Edit...", ImageName = "MELMEDEX", AllowNestedOperations = true)]
    public class Edit : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(UI.GuiOperationContext context)
        {
            var containerReference = GUIFilters.GetMELMEDEXDataContainer(context.View);
            const string MELMEDEXSetupWorkpage = Addin.MELMEDEXSetupWorkpage;
            // The workpage is created only once; later invocations just activate the existing one.
            if (!UI.Workspaces.Workspace.WorkpageExists(MELMEDEXSetupWorkpage))
            {
                UI.Workspaces.Workspace.CreateWorkpage(MELMEDEXSetupWorkpage,
                                                    UI.Workspaces.Workspace.BasicViews);
            }
            // Activation receives both the container and the setup container type string that
            // Addin's type checks use.
            UI.Workspaces.Workspace.ActivateWorkpage(MELMEDEXSetupWorkpage,
                                                  containerReference, "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup");
        }

        /// <summary>
        /// To initialize the GUI based on the current context.
        /// </summary>
        /// <param name="context">The GUI information context.</param>
        public void GuiItemCallBack(UI.GuiInformationContext context)
        {
            // The entry starts hidden and becomes visible only when a setup cell is selected in a
            // schematic view.
            context.Visible = false;
            var visible = GUIFilters.IsMELMEDEXSetupSelected(context.View) && GUIFilters.IsSchematicView(context.View);

            if (!visible)
                return;

            context.Visible = true;
        }
    }
}
