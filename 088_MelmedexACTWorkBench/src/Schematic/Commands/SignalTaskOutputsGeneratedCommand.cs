
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    /// <summary>
    /// This command signals that a task has outputs all of its generated outputs.
    /// </summary>
    [Melmedex.Core.Commands.Command("SignalTaskOutputsGenerated", Namespace = "ACT")]
    public partial class SignalTaskOutputsGeneratedCommand : Melmedex.Core.Commands.ICommand
    {
        /// <summary>
        /// The task container.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        /// <summary>
        /// Executes the command.
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // The container is write-locked for the whole signal so its state cannot change while
            // outputs are reported as generated; disposing the lock releases it even when
            // SignalOutputsGenerated throws an exception.
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalOutputsGenerated(Container);
            }
        }
    }
}
