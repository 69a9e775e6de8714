// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>What a finished command invocation leaves: its failure, if any.</summary>
    public partial interface ICommandExecutionResult
    {
        System.Exception Error { get; }
    }
}
