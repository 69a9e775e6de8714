// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>Tells that every design point of an update has been updated.</summary>
    public partial class AllUpdatesCompletedEventArgs : EventArgs
    {
    }
}
