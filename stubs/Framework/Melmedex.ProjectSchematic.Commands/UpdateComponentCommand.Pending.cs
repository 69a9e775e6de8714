// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class UpdateComponentCommand
    {
        /// <summary>
        /// Follows an update that went pending or goes on updating in the background: what the add-in left with it is
        /// kept under a key, the query its background task names (StandaloneStatusQuery) is polled until the task is
        /// complete, and then the task's Reconnect method takes the results back. An update still pending after
        /// MELMEDEX_PENDING_UPDATE_WAIT seconds (600 where unset) is interrupted: the task's Stop method runs, and the
        /// update fails.
        /// </summary>
        private static void FollowPendingUpdate(IFullContext context, DataReference component, UpdateState state)
        {
            string key = Guid.NewGuid().ToString();
            GetAddinTaskInformationQuery.Add(key, state.AddinBackgroundTaskInfo ?? new Dictionary<string, string>());
            string statusQuery = (string)context.Project.GetProperty(state.BackgroundTask, "StandaloneStatusQuery");
            string setting = Environment.GetEnvironmentVariable("MELMEDEX_PENDING_UPDATE_WAIT");
            double wait = string.IsNullOrEmpty(setting) ? 600 : double.Parse(setting, CultureInfo.InvariantCulture);
            Stopwatch pending = Stopwatch.StartNew();
            while (true)
            {
                Output<bool> complete = new Output<bool>();
                context.InvokeAsync(statusQuery, new ArgumentDictionary { { "AddinTaskInfoKey", key }, { "Task", component }, { "IsComplete", complete } }).Wait();
                if (complete.Get()) break;
                if (pending.Elapsed.TotalSeconds > wait)
                {
                    context.InvokeMethodAndWait(state.BackgroundTask, "Stop", new ArgumentDictionary
                        { { "Task", state.BackgroundTask }, { "AddinTaskInfoKey", key }, { "InterruptType", CommandCancellationStatus.Interrupted } });
                    throw new UserReadableFailureException("The update was interrupted: it was still pending after " + wait + " s.");
                }
                Thread.Sleep(100);
            }
            context.InvokeMethodAndWait(state.BackgroundTask, "Reconnect", new ArgumentDictionary());
        }
    }
}
