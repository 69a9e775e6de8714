// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>Components of the schematic being deleted, raised before and after the deletion.</summary>
    public partial class ComponentsDeleteEventArgs : System.EventArgs
    {
        public ComponentsDeleteEventArgs(IFullContext context, ActionState actionState)
        {
            Context = context;
            ActionState = actionState;
        }

        public IFullContext Context { get; private set; }
        public ActionState ActionState { get; private set; }
    }
}
