// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>An update event raised by a command, with the command's context.</summary>
    public partial class CommandContextEventArgs : UpdateEventArgs
    {
        public CommandContextEventArgs(IFullContext context, ActionState actionState, bool allDesignPoints, bool viaRemoteSolve)
            : base(context, actionState, allDesignPoints, viaRemoteSolve) { }
    }
}
