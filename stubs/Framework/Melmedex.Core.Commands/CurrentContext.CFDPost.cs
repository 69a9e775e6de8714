// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public static partial class CurrentContext
    {
        /// <summary>Whether a query context can be had on this thread.</summary>
        public static bool IsQueryContext { get { return IsAvailable; } }
    }
}
