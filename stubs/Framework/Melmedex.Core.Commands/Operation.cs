// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>Work run under the framework's lock (IFullContext.InvokeOperation).</summary>
    public delegate void Operation();
}
