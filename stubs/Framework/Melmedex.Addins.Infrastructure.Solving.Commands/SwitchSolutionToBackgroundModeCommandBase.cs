// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Solving.Commands
{
    /// <summary>Lets the update running in the foreground go on in the background; the update command returns.</summary>
    public abstract partial class SwitchSolutionToBackgroundModeCommandBase : ICommand
    {
        protected abstract SolverTask GetSolverTask(IFullContext context);

        public void Execute(IFullContext context)
        {
            SolverTask task = GetSolverTask(context);
            if (task == null || !task.IsRunning())
                throw new InvalidOperationException("No update of this component is running in the foreground.");
            task.RunInBackground = true;
        }
    }
}
