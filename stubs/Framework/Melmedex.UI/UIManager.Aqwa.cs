// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public partial class UIManager
    {
        /// <summary>The events of the user interface: the framework's own event manager in the stand-in.</summary>
        public Melmedex.Core.Events.EventManager EventManager
        {
            get { return Melmedex.Core.Events.EventManager.FrameworkInstance; }
        }
    }
}
