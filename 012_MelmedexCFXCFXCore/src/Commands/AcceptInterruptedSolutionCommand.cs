using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// Deprecated.  Use MarkUpToDate
    /// <para>
    /// Accept an interrupted Solution as Up-to-Date.
    /// </para>
    /// <para>
    /// The specified Solution component should be in Interrupted state.  As a result
    /// of this command, the Solution will be marked Up-to-Date.
    /// </para>
    /// </summary>
    [
     Melmedex.Core.Commands.Command("AcceptInterruptedSolution", Exposure = Core.DataSpecs.ExposureLevel.Internal,
        Namespace = "CFX")
    ]
    [
     Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "AcceptInterruptedSolution")
    ]
    public class AcceptInterruptedSolutionCommand : Melmedex.Core.Commands.ICommand
    {
        /// <summary>
        /// Data Container for a CFX Solution component.
        /// </summary>
        [Parameter(DeprecatedAlias = "Solution")]
        public DataContainerReference Container;

        /// <summary>
        /// Perform the command.
        /// </summary>
        /// <param name="context">Command execution context</param>
        public void Execute(Core.Commands.IFullContext context)
        {
            // This older alias only forwards the same container to MarkUpToDate and waits for it.
            // Both commands therefore behave the same way, and a journal records the call under
            // the new name.
            MarkUpToDateInvoker.InvokeAndWait(context, Container);
        }


    }
}
