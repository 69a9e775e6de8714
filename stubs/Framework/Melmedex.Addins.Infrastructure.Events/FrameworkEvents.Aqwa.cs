// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class FrameworkEvents
    {
        public event EventHandler<FrameworkEventArgs> ContainerOutputsGenerated;
        public event EventHandler<FrameworkEventArgs> AboutToUpdateProject;
        public event EventHandler<FrameworkEventArgs> AboutToUpdateDPs;
        public event EventHandler<FrameworkEventArgs> AllUpdatesCompleted;
        public event EventHandler<FrameworkEventArgs> AboutToDeleteDesignPointFilesFromPartialUpdate;
    }
}
