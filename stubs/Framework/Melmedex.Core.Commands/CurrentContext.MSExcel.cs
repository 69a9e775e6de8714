// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Framework;

namespace Melmedex.Core.Commands
{
    public static partial class CurrentContext
    {
        /// <summary>Whether a session runs, so that its contexts can be had.</summary>
        public static bool IsAvailable { get { return Session.Current != null; } }

        public static Melmedex.Core.Events.EventManager EventManager { get { return Melmedex.Core.Events.EventManager.FrameworkInstance; } }
    }
}
