// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        /// <summary>The manager's name; the framework's own is "Framework".</summary>
        public string Name { get { return this == FrameworkInstance ? "Framework" : GetType().Name; } }
    }
}
