// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>Before and after the current design point changes.</summary>
    public partial class DesignPointChangedEventArgs : EventArgs
    {
        public DesignPointChangedEventArgs(IFullContext context, ActionState actionState, bool changeBaseDesignPoint)
        {
            Context = context;
            ActionState = actionState;
            ChangeBaseDesignPoint = changeBaseDesignPoint;
        }

        public IFullContext Context { get; private set; }
        public ActionState ActionState { get; private set; }
        public bool ChangeBaseDesignPoint { get; private set; }
    }
}
