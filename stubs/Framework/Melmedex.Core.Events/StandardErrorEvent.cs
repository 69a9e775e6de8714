// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>An error or warning for the user (the start prints it).</summary>
    public partial class StandardErrorEvent : StandardEvent
    {
        public StandardErrorEvent(string severity, string source, string message, string details)
        {
            Severity = severity;
            Source = source;
            Message = message;
            Details = details;
        }

        public string Severity { get; private set; }
        public string Message { get; private set; }
        public string Details { get; private set; }

        public override string ToString() { return Severity + " [" + Source + "] " + Message + ": " + Details; }
    }
}
