// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Diagnostics;

namespace Melmedex.UI.Toolkit
{
    public static partial class Application
    {
        /// <summary>Brings the program's main window to the front.</summary>
        public static void ActivateWindow(Process process)
        {
            Melmedex.UI.Application.ActivateWindow(process);
        }
    }
}
