// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class StandardErrorEvent
    {
        /// <summary>An error with a summary, a description and details (and data it concerns).</summary>
        public StandardErrorEvent(string summary, string source, string description, object data, string details)
            : this("Error", source, summary + ": " + description, details)
        {
        }
    }
}
