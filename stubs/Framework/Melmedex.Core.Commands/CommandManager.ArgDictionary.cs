// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandManager
    {
        /// <summary>The arguments of a command invoked by name.</summary>
        public partial class ArgDictionary : ArgumentDictionary
        {
        }
    }
}
