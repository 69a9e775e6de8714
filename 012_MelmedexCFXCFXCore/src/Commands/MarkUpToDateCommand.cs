using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// <para>
    /// Accept an interrupted Solution as Up-to-Date.
    /// </para>
    /// <para>
    /// The specified Solution component should be in Interrupted state.  As a result
    /// of this command, the Solution will be marked Up-to-Date.
    /// </para>
    /// </summary>
    [
     Melmedex.Core.Commands.Command("MarkUpToDate", Exposure = Core.DataSpecs.ExposureLevel.Public, 
        Namespace = "CFX")
    ]
    [
     Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "MarkUpToDate")
    ]
    public class MarkUpToDateCommand : Melmedex.Core.Commands.ICommand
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
            // The container is looked up under the Foundation add-in key, so the solution data
            // lives in the Foundation container rather than in the solution container itself.
            DataObjectContainer foundationData = context.Project.GetContainerObject(Container, FoundationAddin.ContainerKey) as DataObjectContainer;

            CFXSolutionSource solutionSource = null;
            // Objects of type CFXSolutionProperties are searched, and the first one that is also a
            // CFXSolutionSource is used; any later ones are ignored.
            foreach (DataObject dataObj in foundationData.GetDataObjectsByType("CFXSolutionProperties"))
            {
                if (dataObj is CFXSolutionSource)
                {
                    solutionSource = (CFXSolutionSource)dataObj;
                    break;
                }
            }

            // If no solution source is found, the command returns without doing anything and
            // reports nothing to the caller.
            if (null == solutionSource)
            {
                return;
            }

            // The interrupted-to-up-to-date transition itself is carried out by the solution
            // source, not by this command.
            solutionSource.AcceptInterruptedSolution(context);
        }


    }
}
