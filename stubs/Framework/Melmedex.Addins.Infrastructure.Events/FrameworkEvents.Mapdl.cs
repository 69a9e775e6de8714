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

        /// <summary>Tells each add-in's listener of the change; one that fails (005's, 054's and 063's read the Access their own
        /// parameter adapters have of any adapter, an External Connection's too) is traced and fails neither the others nor the
        /// change.</summary>
        public void OnEntityModified(FrameworkEventArgs e)
        {
            if (EntityModified == null) return;
            foreach (EventHandler<FrameworkEventArgs> listener in EntityModified.GetInvocationList())
            {
                try { listener(this, e); }
                catch (Exception failure) { System.Diagnostics.Trace.WriteLine("A listener of an entity's change failed: " + failure.Message); }
            }
        }
    }

}
