// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Persistence
{
    public partial class PersistenceActionsEventArgs
    {
        /// <summary>The context the project was saved or loaded in.</summary>
        public IFullContext Context { get { return CurrentContext.AsCommandContext; } }
    }
}
