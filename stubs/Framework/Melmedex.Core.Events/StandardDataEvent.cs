// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>An event about data of the project (Entity, Properties).</summary>
    public partial class StandardDataEvent : StandardEvent
    {
    }
}
