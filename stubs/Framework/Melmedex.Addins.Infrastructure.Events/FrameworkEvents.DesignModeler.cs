// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class FrameworkEvents
    {
        public event EventHandler<FrameworkEventArgs> ProjectUnitSystemChanged;
        public event EventHandler<FrameworkEventArgs> FilesRelinked;
        public event EventHandler<FrameworkEventArgs> FilesRepaired;
    }
}
