// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands
{
    /// <summary>What a command may do beyond a query: take write locks.</summary>
    public partial interface IProtectedContext : IQueryContext, IWriteLockContainer
    {
        /// <summary>Calls the named method of the data object, its parameters filled from the arguments by name, and gives its result.</summary>
        object InvokeMethodAndWait(DataReference reference, string method, ArgumentDictionary arguments);
        /// <summary>The context this one was made from: the session's root context, which is its own parent.</summary>
        IProtectedContext ParentContext { get; }

        /// <summary>Records the command in the session's journal as run, without running it (what it does has already happened).</summary>
        CommandAsyncResult PretendToInvoke(ICommandBase command);
    }
}
