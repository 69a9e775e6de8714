// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandAttribute
    {
        /// <summary>The command's documentation (XML summary).</summary>
        public string Documentation { get; set; }
    }
}
