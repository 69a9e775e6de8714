// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    /// <summary>What one start of a solver task was asked for.</summary>
    public partial class SolverTaskStartTag
    {
        public SolverTaskStartTag(UpdateOptions updateOptions) { UpdateOptions = updateOptions; }

        public UpdateOptions UpdateOptions { get; private set; }
    }
}
