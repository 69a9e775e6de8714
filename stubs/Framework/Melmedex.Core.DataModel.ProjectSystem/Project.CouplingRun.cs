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

        /// <summary>What the container has not yet taken up, which the project keeps when saved: whether it is modified, when
        /// it last generated its outputs and when it last took up its sources (ticks, 0 for never).</summary>
        internal long[] PendingRefresh(DataContainerReference container)
        {
            long modifiedNow = IsModified(container) ? 1 : 0, refreshed;
            lock (outputTimes) return new[] { modifiedNow, GetOutputsLastGeneratedTime(container), refreshTimes.TryGetValue(container, out refreshed) ? refreshed : 0 };
        }

        /// <summary>Takes back what an opened project's container had not yet taken up when saved (PendingRefresh).</summary>
        internal void RestorePendingRefresh(DataContainerReference container, long[] pending)
        {
            lock (containers) if (pending[0] == 0) modified.Remove(container); else modified.Add(container);
            lock (outputTimes)
            {
                outputTimes[container] = pending[1];
                refreshTimes[container] = pending[2];
            }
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
