// Stand-in of the host framework (see README): written from the EngineeringData chart controller.
namespace Melmedex.UI
{
    public partial class UISelectionEvent
    {
        public bool ContainsSelection<T>() { return GetSelection<T>().Count > 0; }
    }
}
