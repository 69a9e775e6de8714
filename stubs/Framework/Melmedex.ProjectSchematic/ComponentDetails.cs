// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ProjectSchematic
{
    /// <summary>What the schematic tells of a component: its state.</summary>
    public partial class ComponentDetails
    {
        public ComponentDetails(State state) { State = state; }

        public State State { get; private set; }

        public static implicit operator ComponentDetails(ComponentState state) { return state == null ? null : new ComponentDetails(state.State); }
    }
}
