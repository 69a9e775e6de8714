// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Diagnostics;

namespace Melmedex.UI.Toolkit
{
    /// <summary>The toolkit's application: window handling of the program's windows.</summary>
    public static partial class Application
    {
        public static void ActivateWindow(Process process) { Melmedex.UI.Application.ActivateWindow(process); }
    }
}
