// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
namespace Melmedex.UI
{
    /// <summary>A selection event of objects of a type (the start's selection events are UISelectionEvent, of any
    /// type).</summary>
    public interface IUISelectionEvent<T>
    {
    }
}
