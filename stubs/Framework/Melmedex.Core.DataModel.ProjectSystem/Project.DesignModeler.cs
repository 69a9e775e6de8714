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
        private readonly Dictionary<DataContainerReference, long> outputsGenerated = new Dictionary<DataContainerReference, long>();

        /// <summary>The version of the framework that saved the project; a new project has this version's.</summary>
        public Version PersistedVersion { get; set; } = new Version(18, 2, 0, 0);

        ReadOnlyCollection<DataContainerReference> IReadDataModel.GetContainersByType(string type) { return GetContainersByType(type); }

        /// <summary>The container's files changed on disk and were taken in again: it is refreshed.</summary>
        public void SignalFilesRefreshed(DataContainerReference container)
        {
            SignalRefreshed(container);
        }

        /// <summary>When the container's outputs were last generated (ticks), 0 when never; followed from its own signal.</summary>
        public long GetOutputsLastGeneratedTime(DataContainerReference container)
        {
            TrackOutputs(container);
            long time;
            lock (outputsGenerated) return outputsGenerated.TryGetValue(container, out time) ? time : 0;
        }

        private void TrackOutputs(DataContainerReference container)
        {
            DataObjectContainer objects = FindContainer(container) as DataObjectContainer;
            lock (outputsGenerated)
            {
                if (objects == null || outputsGenerated.ContainsKey(container)) return;
                outputsGenerated[container] = 0;
                objects.OutputsGenerated += (s, e) => { lock (outputsGenerated) outputsGenerated[container] = DateTime.Now.Ticks; };
            }
        }

        /// <summary>A cleaned container holds no data the user made, and no outputs.</summary>
        public void ResetForClean(DataContainerReference container)
        {
            lock (containers) significant.Remove(container);
            lock (outputsGenerated) if (outputsGenerated.ContainsKey(container)) outputsGenerated[container] = 0;
            SignalModified(container);
        }

        /// <summary>From now on the container's outputs are followed, and it holds data the user made.</summary>
        public void StartTrackingSignificantData(DataContainerReference container)
        {
            TrackOutputs(container);
            SetContainsSignificantData(container);
        }
    }
}
