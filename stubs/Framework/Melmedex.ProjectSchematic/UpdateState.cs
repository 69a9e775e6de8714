// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic
{
    /// <summary>The outcome of a component update.</summary>
    public partial class UpdateState
    {
        public enum StateCode { NotExecuted, Succeeded, Failed, Interrupted, RunningInBackground, Updating, Pending, Done = Succeeded }

        public StateCode State { get; set; }

        public override string ToString() { return State.ToString(); }
    }
}
