/*
 * Defines a schematic operation that runs the CAD unit-system update command on the model
 * container of the current view and project. Its visibility callback always hides the entry, so it
 * never appears in the menu.
 */
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.Simulation.GUI
{
    /// <summary>
    /// Update CAD Unit System
    /// </summary>
    [ContextMenuEntry(Priority = 4.9f, IsDefault = false)]
    [Visibility(AttributeOptions.SchematicControl | AttributeOptions.SchematicContextMenu)]
    [GuiOperation("Update CAD Units", AllowNestedOperations = false, IsNestableOperation = false)]
    public class UpdateCADUnitSystem : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            var container = Addin.GetModelDataContainer(context.View, context.Project);
            // The monitor is set up so it cannot be interrupted or aborted, and it carries the
            // update status text.
            var ProgressMonitor = new ProgressMonitor()
            {
                CanInterrupt = false,
                CanAbort = false,
                CommandContext = context.CommandContext,
                TaskStatus = Message.Format("Update CAD Unit System")
            };
            // Blocks until the unit-system update command finishes for the resolved model
            // container.
            Core.Commands.ApplicationControl.UpdateCADUnitSystemInvoker.InvokeAndWait(context.CommandContext, container);
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Visibility is forced off on every refresh, whatever is selected.
            guiInformation.Visible = false;
        }
    }
}
