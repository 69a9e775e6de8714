// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class StandardEvent
    {
        /// <summary>An event of that name, in that topic, raised by the source.</summary>
        public StandardEvent(string name, string topic, string source)
        {
            Name = name;
            Topic = topic;
            Source = source;
        }
    }
}
