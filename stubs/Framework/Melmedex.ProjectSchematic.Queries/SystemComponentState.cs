// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>A system cell's state, as GetSystemComponentStateQuery reports it.</summary>
    public partial class SystemComponentState
    {
        public SystemComponentState(State state, string message)
        {
            State = state;
            Message = message;
        }

        public State State { get; private set; }
        public string Message { get; private set; }

        public static implicit operator SystemComponentState(ComponentState state)
        {
            return state == null ? null : new SystemComponentState(state.State, state.Message);
        }
    }
}
