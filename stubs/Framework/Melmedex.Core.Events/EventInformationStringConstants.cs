// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>The keys of the data the framework's events carry (the same keys as EventArgumentIds).</summary>
    public static class EventInformationStringConstants
    {
        public const string szCommandContext = EventArgumentIds.CommandContext;
        public const string szContainer = "Container";
        public const string szEntities = "Entities";
    }
}
