// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>A command that runs in steps and can be suspended between them and resumed.</summary>
    public partial interface ISuspendableCommand
    {
    }
}
