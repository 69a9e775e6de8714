// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    /// <summary>The framework's project and session events, for add-ins to follow.</summary>
    public partial class FrameworkEvents
    {
        private static readonly FrameworkEvents instance = new FrameworkEvents();

        public static FrameworkEvents Instance { get { return instance; } }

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
