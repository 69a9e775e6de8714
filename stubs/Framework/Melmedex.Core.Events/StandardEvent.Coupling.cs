// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class StandardEvent
    {
        public StandardEvent() { }

        /// <summary>An event of a topic raised by a source; the arguments are kept under "Arguments".</summary>
        public StandardEvent(string name, string topic, string source, params object[] arguments)
        {
            Name = name;
            Topic = topic;
            Source = source;
            SetData("Arguments", arguments);
        }
    }
}
