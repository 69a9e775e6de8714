// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandAsyncResult
    {
        /// <summary>The command has already run when its result is handed back, so a handler added is told at once.</summary>
        public event CommandCompletionEventHandler OnCompletion
        {
            add { if (value != null) value(this, new CommandCompletionEventArgs(Error)); }
            remove { }
        }
    }
}
