// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        private readonly Dictionary<DataContainerReference, long> refreshTimes = new Dictionary<DataContainerReference, long>();

        private void RecordRefreshed(DataContainerReference container)
        {
            lock (outputTimes) refreshTimes[container] = Math.Max(DateTime.Now.Ticks, GetOutputsLastGeneratedTime(container) + 1);
        }

        /// <summary>Whether the upstream container generated outputs after the consumer last took up its sources: the
        /// consumer has a modified upstream container to refresh from.</summary>
        public bool OutputsGeneratedSinceRefresh(DataContainerReference upstream, DataContainerReference consumer)
        {
            long refreshed;
            lock (outputTimes)
            {
                if (!refreshTimes.TryGetValue(consumer, out refreshed)) refreshed = 0;
                return GetOutputsLastGeneratedTime(upstream) > refreshed;
            }
        }
    }
}
