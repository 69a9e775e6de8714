// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>A point where a suspendable command may be suspended.</summary>
    public partial class Suspension
    {
    }
}
