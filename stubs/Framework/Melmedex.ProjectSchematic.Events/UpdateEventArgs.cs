// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>Before and after an update of design points.</summary>
    public partial class UpdateEventArgs : EventArgs
    {
        public UpdateEventArgs(IFullContext context, ActionState actionState, bool allDesignPoints, bool viaRemoteSolve)
        {
            Context = context;
            ActionState = actionState;
            AllDesignPoints = allDesignPoints;
            ViaRemoteSolve = viaRemoteSolve;
        }

        public IFullContext Context { get; private set; }
        public ActionState ActionState { get; private set; }
        public bool AllDesignPoints { get; private set; }
        public bool ViaRemoteSolve { get; private set; }
    }
}
