using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.Commands.Apip;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Clears the Design Points Cache of all the DX Containers.
    /// </summary>
    [Command("ClearDesignPointsCache", Namespace = "Parameters", Exposure = ExposureLevel.Developer)]
    public class ClearDesignPointsCacheCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(IProtectedContext context, string Reason)
        {
            ClearDesignPointsCacheInvoker.InvokeAndWait(context, Reason);
        }

        /// <summary>
        /// Executes the command.
        /// Clears the Design Point Cache used by Design Exploration features.
        /// </summary>
        /// <param name="context">The command execution context.</param>
        public void Execute(IFullContext context)
        {
            // Do not execute the command if DX is not in context.
            if (Addin.HasNonImportedContext && Addin.SessionManager.DesignSetCacheCount > 0)
            {
                // Runs only when there is a non-imported context and something is cached;
                // otherwise the command does nothing, not even send a message.
                Addin.SessionManager.ClearDesignSetCache();
                string projectName = string.Empty;
                Addin.DeleteDesignSetCacheFile(context.Project, projectName);

                // APIP
                if (context.ApipService.ShouldCollectData)
                {
                    //Update cached design points data for APIP
                    try
                    {

                        // Called after the cache has been cleared, so the counter is reset to the
                        // count that is left.
                        Singleton<DataAccumulator>.Instance.ResetCounter(DataKeys.DesignSetCacheSize, Addin.SessionManager.DesignSetCacheCount);
                    }
                    catch (Exception ex)
                    {
                        TraceWriter.WriteLine("DesignXplorer APIP data collection failed: {0}", ex.Message);
                    }
                }

                // Signal to rebuild the cache if a component.
                foreach (DataContainerReference evalContainer in context.Project.GetContainersByType("Melmedex.DesignXplorer.Commands.Addin:Evaluate"))
                {
                    // The write lock is needed before marking the container modified. The break
                    // means only the first evaluation container is signalled, and one signal is
                    // enough to rebuild the cache.
                    using (context.ContainerWriteLock(evalContainer))
                    {
                        context.Project.SignalModified(evalContainer);
                        break;
                    }
                }

                // One message should be enough.
                if (string.IsNullOrEmpty(Reason)) return;

                // Without a Reason the cache is still cleared but no warning is shown.
                var msg = Message.Format("The Design Points Cache of DesignXplorer has been cleared for the following reason: {0}.", Reason);
                context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(MessageType.Warning, "ClearDesignPointsCache", ToString(), msg));
            }
        } // end Execute

        /// <summary>
        /// A message for the user to let him know the reason for clearing the design point cache.
        /// </summary>
        [Parameter(IsOptional = true, Exposure = ExposureLevel.Normal)]
        public string Reason;
    }
}
