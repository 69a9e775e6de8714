// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class FrameworkEvents
    {
        public event EventHandler<FrameworkEventArgs> ProjectReplaced;
        public event EventHandler<FrameworkEventArgs> AboutToReplaceSystem;
        public event EventHandler<FrameworkEventArgs> ProjectAboutToRevert;

        public void OnProjectReplaced(FrameworkEventArgs e) { if (ProjectReplaced != null) ProjectReplaced(this, e); }
        public void OnAboutToReplaceSystem(FrameworkEventArgs e) { if (AboutToReplaceSystem != null) AboutToReplaceSystem(this, e); }
        public void OnProjectAboutToRevert(FrameworkEventArgs e) { if (ProjectAboutToRevert != null) ProjectAboutToRevert(this, e); }
    }
}
