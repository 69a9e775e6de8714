/*
 * Runs a blocking migration command on the enhanced model container of the current view and
 * project, offered as a context-menu entry. Invoke looks up that container, builds a progress
 * monitor that cannot be interrupted or aborted, and passes both to the core command, waiting for
 * it to finish. The entry is shown only when beta options are on and an enhanced model container
 * is selected.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.Simulation.GUI
{
    [ContextMenuEntry(Priority = 1.6f, IsDefault = false)]
    [GuiOperation("Migrate ACP Workflow...(Beta)", ImageName = "acp_pre", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.NotWhileSuppressed | AttributeOptions.NotWhileSolving | AttributeOptions.NotWhileUpdating)]

    public class MigrateLegacyACPWorkFlow : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference enhancedModelContainerReference = Addin.GetEnhancedModelContainer(context.View, context.CommandContext.Project);
            var progressMonitor = new UI.ProgressMonitor
            {
                CanInterrupt= false,
                CanAbort= false,
                CommandContext = context.CommandContext,
                TaskStatus = Message.Format("Migrating Legacy ACP WorkFlow")
            };
            Melmedex.Simulation.Core.Commands.MigrateLegacyACPWorkFlow.InvokeAndWait(context.CommandContext, progressMonitor, enhancedModelContainerReference);
        }
        public void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = OptionsHelper.ShowBetaOptions && ReadOnlyModeHelpers.IsEnhancedModelContainerSelected(context);
            // Enabled is always set to true, so Visible alone decides whether the entry can be
            // used.
            context.Enabled= true;
        }
    }
}
