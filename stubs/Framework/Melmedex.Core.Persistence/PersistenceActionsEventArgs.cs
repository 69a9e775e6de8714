// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Persistence
{
    public enum PersistenceActions
    {
        SaveStarted,
        SaveCompleted,
        SaveFailed,
        Load,
        Save
    }

    /// <summary>What a save did to the project.</summary>
    public partial class PersistenceActionsEventArgs : EventArgs
    {
        public PersistenceActionsEventArgs(PersistenceActions action) { Action = action; }

        public PersistenceActions Action { get; private set; }
    }

    /// <summary>The project's events of its own.</summary>
    public partial class ProjectEventSource
    {
        public event EventHandler<PersistenceActionsEventArgs> PersistenceStateChanged;

        public void OnPersistenceStateChanged(object sender, PersistenceActions action)
        {
            PersistenceStateChanged?.Invoke(sender, new PersistenceActionsEventArgs(action));
        }
    }
}
