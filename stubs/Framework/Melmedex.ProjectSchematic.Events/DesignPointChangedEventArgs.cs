// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>Before and after the current design point changes.</summary>
    public partial class DesignPointChangedEventArgs : CommandContextEventArgs
    {
        public DesignPointChangedEventArgs(IFullContext context, ActionState actionState, bool changeBaseDesignPoint)
            : base(context, actionState, false, false)
        {
            ChangeBaseDesignPoint = changeBaseDesignPoint;
        }

        public bool ChangeBaseDesignPoint { get; private set; }
    }
}
