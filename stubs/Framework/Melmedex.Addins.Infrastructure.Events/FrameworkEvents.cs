// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    /// <summary>The framework's project and session events, for add-ins to follow.</summary>
    public partial class FrameworkEvents
    {
        /// <summary>The current session's events: the add-ins of a session that has ended hear no more of them.</summary>
        public static FrameworkEvents Instance { get { return Melmedex.Core.Framework.Session.Current.FrameworkEvents; } }

        public event EventHandler<FrameworkEventArgs> ProjectAboutToReplace;
        public event EventHandler<FrameworkEventArgs> RequestACLERelease;
        public event EventHandler<FrameworkEventArgs> EntityModified;
        public event EventHandler<FrameworkEventArgs> SystemFullyCreated;
        public event EventHandler<FrameworkEventArgs> ProjectUnarchived;
        public event EventHandler<FrameworkEventArgs> ProjectAboutToSave;
        public event EventHandler<FrameworkEventArgs> ProjectSaved;
        public event EventHandler<FrameworkEventArgs> SessionExiting;
        public event EventHandler<FrameworkEventArgs> SystemAboutToDelete;
        public event EventHandler<FrameworkEventArgs> DesignPointAboutToChange;

        /// <summary>Raised by the start when its journal has run, before it exits.</summary>
        public void OnSessionExiting(FrameworkEventArgs e)
        {
            if (SessionExiting != null) SessionExiting(this, e);
        }
    }
}
