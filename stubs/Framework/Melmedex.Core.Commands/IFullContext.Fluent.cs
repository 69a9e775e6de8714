// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial interface IFullContext
    {
        /// <summary>The session's root context, where journal commands are recorded.</summary>
        IFullContext RootContext { get; }

        /// <summary>Runs the operation under the framework's lock, one operation at a time.</summary>
        void InvokeOperation(string name, Operation operation);
    }
}
