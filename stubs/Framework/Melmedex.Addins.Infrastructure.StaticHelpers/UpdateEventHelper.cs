// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.ProjectSchematic.Events;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class UpdateEventHelper
    {
        public static bool IsUpdateAllDesignPointsUpdate(UpdateEventArgs e) { return e.AllDesignPoints; }

        public static bool IsProjectUpdateViaRsm(UpdateEventArgs e) { return e.ViaRemoteSolve; }
    }
}
