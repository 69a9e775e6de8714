// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins
{
    public static partial class Utilities
    {
        /// <summary>Set by tests that run without the GUI add-ins' preferences: a missing preference is then an error message, not an assertion.</summary>
        public static bool AllowPrefLoadFailures { get; set; }
    }
}
