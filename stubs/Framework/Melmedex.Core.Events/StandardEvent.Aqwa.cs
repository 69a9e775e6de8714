// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class StandardEvent
    {
        /// <summary>The subject the event belongs to, and its name within it.</summary>
        private string name;

        public string Topic { get; set; }

        /// <summary>The event's name: its class's name unless given.</summary>
        public string Name
        {
            get { return name ?? GetType().Name; }
            set { name = value; }
        }

        public StandardEvent AddData(string key, object value)
        {
            return SetData(key, value);
        }
    }
}
