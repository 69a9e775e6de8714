// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.CommandUtilities
{
    /// <summary>Base of commands that check their arguments before they run.</summary>
    public abstract partial class CommandHelper : ICommand
    {
        public void Execute(IFullContext context)
        {
            ValidateArguments(context);
            ExecuteCommand(context);
        }

        public virtual void ValidateArguments(IFullContext context) { }

        public abstract void ExecuteCommand(IFullContext context);
    }
}
