// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public static partial class CurrentContext
    {
        /// <summary>Whether the current context may write to the project: the stand-in runs commands in the session's
        /// root context, which may.</summary>
        public static bool IsWriteContext { get { return Framework.Session.Current != null; } }
    }
}
