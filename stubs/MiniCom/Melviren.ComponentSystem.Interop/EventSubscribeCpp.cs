// Stand-in of the host component system's registration-free COM helper (see README): written from its callers.
namespace Melviren.ComponentSystem.Interop
{
    /// <summary>Subscribes a managed observer to the events of the component system's native objects.</summary>
    public class EventSubscribeCpp
    {
    }
}
