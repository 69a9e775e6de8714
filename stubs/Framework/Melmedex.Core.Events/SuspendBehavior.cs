// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>What a suspended observer misses: Full, every event until it is resumed.</summary>
    public enum SuspendBehavior
    {
        Full,
        Queue,
        Keep
    }
}
