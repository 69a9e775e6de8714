// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class StandardEvent : IEvent
    {
        private string name;

        /// <summary>The event's name; by default its class name.</summary>
        public string Name
        {
            get { return name ?? GetType().Name; }
            set { name = value; }
        }
    }
}
