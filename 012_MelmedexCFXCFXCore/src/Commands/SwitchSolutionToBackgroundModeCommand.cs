using Melmedex.Addins.Infrastructure.Solving.Commands;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.CFX.Foundation;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// <para>
    /// Switch the Update in progress into background mode.  This will enable operations that 
    /// are not allowed during an Update in foreground mode (e.g. Project Save).
    /// </para>
    /// <para>
    /// This command is not normally useful in a script.  Journals may record the invocation
    /// of this command after an Update invoke, as the result of GUI activity while the Update is in
    /// progress.  However, replay of these journals will always wait for the Update invoke to complete
    /// before invoking the next command, rendering this step ineffectual.
    /// </para>
    /// </summary>
    [DataContainerMethodForJournaling(
        "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer",
        "SwitchToBackgroundMode")]
    [Command("SwitchToBackgroundMode",
        DeprecatedAlias = "SwitchSolutionToBackgroundMode",
        Namespace = "CFX",
        Exposure = ExposureLevel.Public)]
    internal partial class SwitchSolutionToBackgroundModeCommand : SwitchSolutionToBackgroundModeCommandBase
    {
        /// <summary>The Data Container on which the Update is currently operating on in Foreground mode.</summary>
        [Parameter(DeprecatedAlias = "Solution")]
        public DataContainerReference Container;

        /// <summary>
        /// Returns the foreground task to move into the background, or null when there is nothing
        /// to switch; the base class decides what a null result means.
        /// </summary>
        protected override SolverTask GetSolverTask(IFullContext context)
        {
            // Without a container reference there is no task to look up, so the command yields
            // null instead of failing.
            if (Container == null)
            {
                return null;
            }

            // The "as" cast gives null if the container object is not a DataObjectContainer, and
            // the next line does not check for that.
            DataObjectContainer container =
                context.Project.GetContainerObject(Container, FoundationAddin.ContainerKey) as DataObjectContainer;
            var tasks = container.GetDataObjectsByType<SolverMultimodeForegroundTask>();
            // No foreground multimode task means no Update is running in foreground mode on this
            // container, so nothing is switched.
            if (tasks == null || tasks.Count == 0)
            {
                return null;
            }

            // Only the first foreground task is used; any others on the same container are left
            // unchanged.
            return tasks[0];
        }
    }
}
