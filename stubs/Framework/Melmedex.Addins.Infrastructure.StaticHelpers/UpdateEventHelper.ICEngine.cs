// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.ProjectSchematic.Events;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class UpdateEventHelper
    {
        /// <summary>Whether the event tells that an update through the remote solve manager is about to start.</summary>
        public static bool IsFrameworkUpdateViaRsmStarting(UpdateEventArgs e) { return e.ViaRemoteSolve && e.ActionState == ActionState.Before; }
    }
}
