// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>The keys under which events carry their data.</summary>
    public static partial class EventArgumentIds
    {
        public const string AffectedFiles = "AffectedFiles";
        public const string OldFilePaths = "OldFilePaths";
        public const string CommandContext = "CommandContext";
    }
}
