// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>The containers of a type, as the project hands them out.</summary>
    public partial class ProjectSystemDataContainerCollection : ReadOnlyCollection<DataContainerReference>
    {
        public ProjectSystemDataContainerCollection(IList<DataContainerReference> containers) : base(containers) { }
    }

    public partial class Project
    {
        /// <summary>The version of the framework that saved the project; a new project has this version's.</summary>
        public Version PersistedVersion { get; set; } = new Version(18, 2, 0, 0);

        ReadOnlyCollection<DataContainerReference> IReadDataModel.GetContainersByType(string type) { return GetContainersByType(type); }


        /// <summary>A cleaned container holds no data the user made, and no outputs.</summary>
        public void ResetForClean(DataContainerReference container)
        {
            lock (containers) significant.Remove(container);
            lock (outputTimes) outputTimes.Remove(container);
            SignalModified(container);
        }

        /// <summary>From now on the container holds data the user made.</summary>
        public void StartTrackingSignificantData(DataContainerReference container)
        {
            SetContainsSignificantData(container);
        }
    }
}
