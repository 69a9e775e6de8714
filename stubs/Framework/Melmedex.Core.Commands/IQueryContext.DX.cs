// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial interface IQueryContext
    {
        /// <summary>Identifies the context's entries in the profiler.</summary>
        string ProfileId { get; }
    }
}
