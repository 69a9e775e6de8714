// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public static partial class Application
    {
        /// <summary>Whether the host's windows are Qt's: the stand-in's are not.</summary>
        public static bool IsUsingQt { get { return false; } }
    }
}
