// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        private readonly Dictionary<DataContainerReference, long> outputTimes = new Dictionary<DataContainerReference, long>();

        /// <summary>Marks the container's data of one usage changed.</summary>
        public void SignalModified(DataContainerReference container, SpecUsage usage)
        {
            SignalModified(container);
            DataObjectContainer objects = FindContainer(container) as DataObjectContainer;
            if (objects != null) objects.SignalModified(usage);
        }

        /// <summary>When the container last generated its outputs, in ticks; 0 if it never did.</summary>
        public long GetOutputsLastGeneratedTime(DataContainerReference container)
        {
            long time;
            lock (outputTimes) return outputTimes.TryGetValue(container, out time) ? time : 0;
        }

        /// <summary>When the container was last updated: when it last generated its outputs.</summary>
        public long GetLastUpdateTime(DataContainerReference container) { return GetOutputsLastGeneratedTime(container); }

        private void RecordOutputsGenerated(DataContainerReference container)
        {
            lock (outputTimes) outputTimes[container] = Math.Max(DateTime.Now.Ticks, GetOutputsLastGeneratedTime(container) + 1);
        }

        /// <summary>Whether the entity is still in its container; a container that is gone is an error.</summary>
        public bool HasDataEntity(DataReference reference)
        {
            if (FindContainer(reference.Container) == null) throw new ProjectDataNotFoundException("The project has no container " + reference.Container + ".");
            return Objects(reference.Container).Any(o => o.Name == reference.Name && o.EntityType == reference.Type);
        }
    }
}
