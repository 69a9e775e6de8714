// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Core.Events
{
    public partial class StandardMessageEvent
    {
        /// <summary>The message's text (its summary).</summary>
        public string Message { get { return Summary; } }
    }
}
