
namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    /// <summary>
    /// This command signals that a task has been marked out of data (modified).
    /// </summary>
    [Melmedex.Core.Commands.Command("SignalTaskModified", Namespace = "ACT")]
    public partial class SignalTaskModifiedCommand : Melmedex.Core.Commands.ICommand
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
            // The write lock is taken before signalling so no other command can change the
            // container while it is being marked modified, and the using block releases it even if
            // the signal throws.
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalModified(Container);
            }
        }
    }
}
