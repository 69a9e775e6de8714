/*
 * When the application is about to exit, stops Fluent in each setup container where it is still
 * running. IsMatch lets only events named "ApplicationAboutToExit" reach Receive. For each
 * container of that type, Receive takes the first SetupData reference under a read lock and, if
 * Fluent is running, invokes the busy-check query and then the stop command.
 */
namespace Melmedex.Fluent.Gui
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.Events;
    using Melmedex.UI;

    class ApplicationAboutToExitObserver : IEventFilter, IEventObserver
    {
        public void Receive(IEvent eventInfo)
        {
            var queryContext = eventInfo.GetData("CommandContext") as IProtectedContext;
            foreach (var containerRef in queryContext.Project.GetContainersByType("Melmedex.Fluent.Addin:SetupContainer"))
            {
                Melmedex.Core.DataModel.DataReference setupRef = null;
                using (queryContext.ContainerReadLock(containerRef))
                {
                    foreach (var dataRef in queryContext.Project.GetDataReferencesByType(containerRef, "SetupData"))
                    {
                        // Only the first SetupData reference in the container is kept; the loop
                        // exits after it.
                        setupRef = dataRef;
                        break;
                    }
                }
                // The read lock is already released here, before the running check and the two
                // commands are invoked.
                if (setupRef != null && Utilities.IsFluentRunning(queryContext, setupRef.Container))
                {
                    Melmedex.Fluent.Query.CheckFluentBusy.InvokeAndWait(queryContext, setupRef.Container);
                    Melmedex.Fluent.Commands.StopCommand.InvokeAndWait(queryContext, setupRef.Container);
                }
            }
        }

        public bool IsMatch(IEvent eventInfo)
        {
            if (eventInfo.Name == "ApplicationAboutToExit")
            {
                return true;
            }
            return false;
        }
    }
}
