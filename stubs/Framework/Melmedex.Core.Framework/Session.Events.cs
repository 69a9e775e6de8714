// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Events;

namespace Melmedex.Core.Framework
{
    public partial class Session
    {
        private readonly FrameworkEvents frameworkEvents = new FrameworkEvents();
        private readonly EventManager eventManager = new EventManager();

        /// <summary>The framework's project and session events of this session.</summary>
        public FrameworkEvents FrameworkEvents { get { return frameworkEvents; } }

        /// <summary>The framework's event manager of this session.</summary>
        public EventManager EventManager { get { return eventManager; } }
    }
}
