// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>A cell's state and the message shown with it.</summary>
    public partial class ComponentState
    {
        public ComponentState() : this(State.Unknown, "") { }

        public ComponentState(State state, string message)
        {
            State = state;
            Message = message;
        }

        public State State { get; set; }
        public string Message { get; set; }

        public override string ToString() { return string.IsNullOrEmpty(Message) ? State.ToString() : State + " (" + Message + ")"; }
    }
}
