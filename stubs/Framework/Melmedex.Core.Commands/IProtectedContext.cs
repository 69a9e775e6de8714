// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands
{
    /// <summary>What a command may do beyond a query: take write locks.</summary>
    public interface IProtectedContext : IQueryContext, IWriteLockContainer
    {
        /// <summary>Calls the named method of the data object, its parameters filled from the arguments by name.</summary>
        void InvokeMethodAndWait(DataReference reference, string method, ArgumentDictionary arguments);
    }
}
