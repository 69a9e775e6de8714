// Stand-in of the design exploration extension API (see README): written from its callers.
namespace Melmedex.DesignXplorer.API.Optimization
{
    /// <summary>What an extension's optimizer tells of its convergence criteria.</summary>
    public interface IConvergenceDescription
    {
    }
}
