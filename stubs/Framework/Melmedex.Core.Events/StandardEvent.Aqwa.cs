// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class StandardEvent
    {
        /// <summary>The subject the event belongs to, and its name within it.</summary>
        public string Topic { get; set; }
        public string Name { get; set; }

        public StandardEvent AddData(string key, object value)
        {
            return SetData(key, value);
        }
    }
}
