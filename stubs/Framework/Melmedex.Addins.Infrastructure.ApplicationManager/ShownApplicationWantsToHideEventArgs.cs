// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ApplicationManager
{
    public partial class ShownApplicationWantsToHideEventArgs : EventArgs
    {
        public ShownApplicationWantsToHideEventArgs(DataContainerReference containerReference, ApplicationSettings applicationSettings)
        {
            ContainerReference = containerReference;
            ApplicationSettings = applicationSettings;
        }

        public DataContainerReference ContainerReference { get; private set; }
        public ApplicationSettings ApplicationSettings { get; private set; }
    }
}
