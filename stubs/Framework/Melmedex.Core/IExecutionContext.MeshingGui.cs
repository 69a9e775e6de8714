// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core
{
    public partial interface IExecutionContext
    {
        /// <summary>The session the context runs in (its template repository, project, ...).</summary>
        Melmedex.Core.Framework.Session Session { get; }
    }
}
