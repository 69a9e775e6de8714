// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        /// <summary>The framework's event manager.</summary>
        public EventManager EventManager
        {
            get { return EventManager.FrameworkInstance; }
        }
    }
}
