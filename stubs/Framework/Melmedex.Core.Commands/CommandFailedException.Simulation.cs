// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandFailedException
    {
        public CommandFailedException(string message) : base(message) { }
    }
}
