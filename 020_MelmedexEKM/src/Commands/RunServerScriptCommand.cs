using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Scripting;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// Runs the Workbench server utilities script that ships in the
    /// Scripts folder of the EKM add-in.
    /// </summary>
    [SessionCommand("RunServerScript")]
    [UIHiddenAttribute(true)]
    [CommandInternalAttribute]
    public class RunServerScriptCommand : ICommand
    {
        /// <summary>
        /// Executes the Workbench server utilities script.
        /// </summary>
        /// <param name="context">The context for invoking commands.</param>
		public void Execute(IFullContext context)
		{
			// The script lookup and all its failure cases live in InitWorkbenchServerCommand, so
			// this command throws the same errors as a direct call would.
			InitWorkbenchServerCommand.RunWorkbenchServerUtilsScript(context);
		}
	};
};
