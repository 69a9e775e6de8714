// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class FrameworkEvents
    {
        /// <summary>Raised when an update of the project (all its design points) has ended.</summary>
        public event EventHandler<FrameworkEventArgs> AllUpdatesCompleted;

        public void OnAllUpdatesCompleted(FrameworkEventArgs e)
        {
            if (AllUpdatesCompleted != null) AllUpdatesCompleted(this, e);
        }
    }
}
