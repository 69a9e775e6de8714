// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
namespace Melmedex.UI.Toolkit
{
    /// <summary>Calls on the desktop's windows; the start has no desktop, so there is nothing to bring forward.</summary>
    public static class GlobalAPI
    {
        public static void BringWindowToTop(System.IntPtr windowHandle) { }
    }
}
