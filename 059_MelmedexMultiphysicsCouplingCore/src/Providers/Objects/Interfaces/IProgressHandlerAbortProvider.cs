/*
 * Contract with one call that aborts, given the failed solver's name.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Providers.Objects.Interfaces
{

    internal interface IProgressHandlerAbortProvider
    {
        void AbortDueToError(string failedSolver);
    }
}
