// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class UIEvents
    {
        public event EventHandler<FrameworkEventArgs> ActiveViewChanged;

        public void OnActiveViewChanged(FrameworkEventArgs e) { if (ActiveViewChanged != null) ActiveViewChanged(this, e); }
    }

    public partial class FrameworkEvents
    {
        public event EventHandler<FrameworkEventArgs> ProjectReverted;
        public event EventHandler<FrameworkEventArgs> ProjectAboutToRecover;
        public event EventHandler<FrameworkEventArgs> ProjectRecovered;

        public void OnProjectReverted(FrameworkEventArgs e) { if (ProjectReverted != null) ProjectReverted(this, e); }
        public void OnProjectAboutToRecover(FrameworkEventArgs e) { if (ProjectAboutToRecover != null) ProjectAboutToRecover(this, e); }
        public void OnProjectRecovered(FrameworkEventArgs e) { if (ProjectRecovered != null) ProjectRecovered(this, e); }
    }
}
