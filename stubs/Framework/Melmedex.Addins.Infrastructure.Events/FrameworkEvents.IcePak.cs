// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class FrameworkEvents
    {

        public void OnAllUpdatesCompleted(FrameworkEventArgs e)
        {
            if (AllUpdatesCompleted != null) AllUpdatesCompleted(this, e);
        }
    }
}
