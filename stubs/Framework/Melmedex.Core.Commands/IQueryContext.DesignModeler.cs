// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;

namespace Melmedex.Core.Commands
{
    public partial interface IQueryContext
    {
        SessionAddins AddinManager { get; }
    }

    public partial class CommandContext
    {
        public SessionAddins AddinManager { get { return new SessionAddins(Session); } }
    }
}
