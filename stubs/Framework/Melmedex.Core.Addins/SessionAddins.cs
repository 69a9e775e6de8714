// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Framework;

namespace Melmedex.Core.Addins
{
    /// <summary>The add-ins loaded in a session, as a context hands them out.</summary>
    public partial class SessionAddins
    {
        private readonly Session session;

        public SessionAddins(Session session) { this.session = session; }

        /// <summary>The loaded add-in of that identifier (its class's full name), or null.</summary>
        public AddinBase GetAddin(string identifier)
        {
            return session.Addins.FirstOrDefault(a => a.GetType().FullName == identifier);
        }
    }
}
