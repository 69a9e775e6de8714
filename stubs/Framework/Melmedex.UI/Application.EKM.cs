// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public static partial class Application
    {
        /// <summary>Whether the GUI toolkit runs on Qt: the stand-in's controls are plain objects, not Qt ones.</summary>
        public static bool IsUsingQt { get { return false; } }
    }
}
