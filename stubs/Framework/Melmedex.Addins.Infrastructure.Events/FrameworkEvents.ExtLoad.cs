// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class FrameworkEvents
    {

        public void OnFilesRelinked(FrameworkEventArgs e) { var h = FilesRelinked; if (h != null) h(this, e); }
        public void OnFilesRepaired(FrameworkEventArgs e) { var h = FilesRepaired; if (h != null) h(this, e); }
    }
}
