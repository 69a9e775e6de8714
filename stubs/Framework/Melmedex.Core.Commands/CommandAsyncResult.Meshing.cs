// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Threading.Tasks;

namespace Melmedex.Core.Commands
{
    public partial class CommandAsyncResult : ICommandExecutionResult
    {
        /// <summary>The finished invocation as a task (commands run at once): a failure shows on Wait.</summary>
        public static implicit operator Task<ICommandExecutionResult>(CommandAsyncResult result)
        {
            if (result.Error != null)
            {
                var failed = new TaskCompletionSource<ICommandExecutionResult>();
                failed.SetException(result.Error);
                return failed.Task;
            }
            return Task.FromResult<ICommandExecutionResult>(result);
        }
    }
}
