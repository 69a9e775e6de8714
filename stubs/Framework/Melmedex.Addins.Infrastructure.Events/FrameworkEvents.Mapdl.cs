// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class FrameworkEvents
    {
        public event EventHandler<FrameworkEventArgs> EntitiesCreated;
        public event EventHandler<FrameworkEventArgs> EntitiesDeleted;


        /// <summary>Raised when the project's current design point has changed.</summary>
        public event EventHandler<FrameworkEventArgs> DesignPointChanged;

        public void OnDesignPointChanged(FrameworkEventArgs e)
        {
            if (DesignPointChanged != null) DesignPointChanged(this, e);
        }

        public void OnEntityModified(FrameworkEventArgs e)
        {
            if (EntityModified != null) EntityModified(this, e);
        }
    }

}
