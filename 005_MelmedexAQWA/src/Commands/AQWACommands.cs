/*
 * Opens the editor for an AQWA setup. The command takes a solution container reference, resolves
 * the system that owns it, and finds that system's container of type AqwaSetup before handing it
 * to the editor invoker.
 */
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.AQWA.Commands
{
    internal static class AQWACommandsStringConstants
    {
        internal static readonly ContainerKey MagicKey = new ContainerKey();
    }

    /// <summary>
    /// Opens the AQWA editor to allow modification of AQWA Solution data.
    /// </summary>
    [Command(CommandName = "EditSolution", Namespace = "AQWA", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSolution", "Edit")]
    public partial class EditSolution : ICommand, ICommandBase
    {
        /// <summary>
        /// Solution Container.
        /// </summary>
        [Parameter]
        public DataContainerReference SolutionContainer;

        public void Execute(IFullContext context)
        {
            // The system is resolved first because the setup container is found by type within
            // that system, not from the solution reference itself.
            DataReference system = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, this.SolutionContainer);
            DataContainerReference solutionContainer =
                ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup",
                                                                             context, system);
            // The setup container, not the solution container passed in, is what reaches the
            // editor; the command ends once this call returns.
            EditSetupInvoker.InvokeAndWait(context, solutionContainer);
        }
    }
}
