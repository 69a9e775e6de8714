// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Framework;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>Whether the project is being updated.</summary>
    public static partial class IsUpdateRunningQuery
    {
        public static bool InvokeAndWait() { return Session.Current.Project.Status.IsUpdating; }
    }
}
