// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>Raised once a system and its cells exist (CommandContext, System); Source names who made it.</summary>
    public partial class SystemFullyCreatedEvent : StandardEvent
    {
        public SystemFullyCreatedEvent(string source) { Source = source; }
    }
}
