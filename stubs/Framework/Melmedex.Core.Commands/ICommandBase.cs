// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>Anything a context can invoke: a command or a query.</summary>
    public partial interface ICommandBase
    {
    }
}
