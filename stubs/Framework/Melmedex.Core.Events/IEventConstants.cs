// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>The keys of the data framework events carry.</summary>
    public static partial class IEventConstants
    {
        /// <summary>The command context the event was published from.</summary>
        public const string CommandContextKey = "CommandContext";
    }
}
