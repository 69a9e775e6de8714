// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.Framework;

namespace Melmedex.Core.Addins
{
    /// <summary>What an add-in's Unload gets from the session.</summary>
    public partial class AddinUnloadContext
    {
        public AddinUnloadContext(Session session) { Session = session; }

        public Session Session { get; private set; }
        public CommandManager CommandManager { get { return Session.CommandManager; } }
    }
}
