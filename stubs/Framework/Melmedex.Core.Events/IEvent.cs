// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>A published framework event, known by its name.</summary>
    public partial interface IEvent
    {
        string Name { get; }
    }
}
