// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class DesignPointEventSource
    {
        public event EventHandler<AllUpdatesCompletedEventArgs> AllUpdatesCompleted;

        /// <summary>Tells the listeners that an update of design points has ended.</summary>
        public void OnAllUpdatesCompleted(AllUpdatesCompletedEventArgs e)
        {
            AllUpdatesCompleted?.Invoke(this, e);
        }
    }
}
