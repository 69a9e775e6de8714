// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands
{
    /// <summary>What a command may do beyond a query: take write locks.</summary>
    public partial interface IProtectedContext : IQueryContext, IWriteLockContainer
    {
        /// <summary>Calls the named method of the data object, its parameters filled from the arguments by name.</summary>
        void InvokeMethodAndWait(DataReference reference, string method, ArgumentDictionary arguments);

        /// <summary>The context this one was made from; null for a root context.</summary>
        IProtectedContext ParentContext { get; }

        /// <summary>Records the command in the session's journal as run, without running it (what it does has already happened).</summary>
        void PretendToInvoke(ICommandBase command);
    }
}
