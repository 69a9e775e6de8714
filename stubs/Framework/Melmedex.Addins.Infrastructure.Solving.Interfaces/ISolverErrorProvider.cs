// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    /// <summary>Turns a solver's exit code into the add-in's own error.</summary>
    public interface ISolverErrorProvider
    {
        void ThrowCannotReconnectException();
        void ThrowApplicationBusyException();
        bool ShouldIgnoreNonzeroExitCode(SolverErrorProviderShouldIgnoreData data);
        void ThrowDescriptiveErrorForExitCode(int exitCode);
    }
}
