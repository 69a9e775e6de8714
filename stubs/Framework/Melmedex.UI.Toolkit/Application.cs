// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>The toolkit's application: the stand-in's windows are not Qt's.</summary>
    public static partial class Application
    {
        public static bool IsUsingQt { get { return false; } }
    }
}
