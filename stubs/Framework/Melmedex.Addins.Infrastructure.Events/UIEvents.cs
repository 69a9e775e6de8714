// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    /// <summary>The user interface's events, raised where a user interface runs.</summary>
    public partial class UIEvents
    {
        public event EventHandler<FrameworkEventArgs> ApplicationAboutToExit;
        public event EventHandler<FrameworkEventArgs> ViewRefreshed;
        public event EventHandler<FrameworkEventArgs> ViewCoordinateMapChanged;

        public void OnApplicationAboutToExit(FrameworkEventArgs e) { if (ApplicationAboutToExit != null) ApplicationAboutToExit(this, e); }
        public void OnViewRefreshed(FrameworkEventArgs e) { if (ViewRefreshed != null) ViewRefreshed(this, e); }
        public void OnViewCoordinateMapChanged(FrameworkEventArgs e) { if (ViewCoordinateMapChanged != null) ViewCoordinateMapChanged(this, e); }
    }

    public partial class FrameworkEvents
    {
        private readonly UIEvents uiEvents = new UIEvents();

        public UIEvents UIEvents
        {
            get { return uiEvents; }
        }
    }
}
