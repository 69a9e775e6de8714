// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public partial class SolverErrorProviderShouldIgnoreData
    {
        public SolverErrorProviderShouldIgnoreData(int solverExitCode, CommandCancellationStatus commandCancellationStatus)
        {
            SolverExitCode = solverExitCode;
            CommandCancellationStatus = commandCancellationStatus;
        }

        public int SolverExitCode { get; private set; }
        public CommandCancellationStatus CommandCancellationStatus { get; private set; }
    }
}
