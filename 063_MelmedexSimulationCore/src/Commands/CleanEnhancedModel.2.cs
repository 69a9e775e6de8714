using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands
{
    // Missing from the first commit: the command's body. An Enhanced Model cell holds no editor data of its own (its
    // refresh assembles the upstream model in the editor), so cleaning it brings it back to the refresh's start.
    public partial class CleanEnhancedModel
    {
        public override void ExecuteCommand(IFullContext context)
        {
            Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);
            ResetCommandHelper.ResetContainerState(context, Container);
        }
    }
}
