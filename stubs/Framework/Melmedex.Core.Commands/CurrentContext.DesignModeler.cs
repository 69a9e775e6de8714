// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public static partial class CurrentContext
    {
        /// <summary>Whether a command context is in use on this thread (a command is running), rather than the session's root.</summary>
        public static bool IsCommandContext { get { return Used != null; } }
    }
}
