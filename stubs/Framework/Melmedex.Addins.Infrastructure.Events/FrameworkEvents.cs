// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;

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

        /// <summary>Tells the add-ins of a project or system event, as the host does: published to the framework's
        /// observers, then raised here as the event of its name (if this class has one) with the command's context. A
        /// listener that throws stops the command that raised it (a busy editor refuses the save, the open, the deletion).</summary>
        internal void Raise(IFullContext context, StandardEvent raised)
        {
            EventManager.FrameworkInstance.PublishAndWait(raised);
            EventHandler<FrameworkEventArgs> listeners = raised.Name == "ProjectAboutToSave" ? ProjectAboutToSave
                : raised.Name == "ProjectSaved" ? ProjectSaved : raised.Name == "ProjectAboutToReplace" ? ProjectAboutToReplace
                : raised.Name == "ProjectReplaced" ? ProjectReplaced : raised.Name == "SystemFullyCreated" ? SystemFullyCreated
                : raised.Name == "SystemAboutToDelete" ? SystemAboutToDelete : null;
            if (listeners != null) listeners(this, new FrameworkEventArgs(context, raised));
        }
    }
}
