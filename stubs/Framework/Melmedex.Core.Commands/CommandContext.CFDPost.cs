// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        /// <summary>The stand-in runs queries and commands in one kind of context, which may write.</summary>
        public bool AllowDataWrite { get { return true; } }
    }
}
