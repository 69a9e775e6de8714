/*
 * Guards project operations against a busy simulation: the constructor attaches nested handler
 * objects to "about to" events on the FrameworkEvents singleton, and each handler either throws
 * through Addin helpers to block the operation or tidies up before it proceeds. Subclasses call
 * the shared AboutTo check first, so a busy mechanical editor stops the operation before any
 * windows close or state is reset.
 */
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.Commands;
using Melmedex.JobManager;

namespace Melmedex.Simulation.Core.Commands
{
    internal class AboutToEventHandler
    {
        interface IAboutTo
        {
            void HandleEvent(object sender, FrameworkEventArgs e);
        }

        class AboutTo : IAboutTo
        {
            public virtual void HandleEvent(object sender, FrameworkEventArgs e)
            {
                // When the event carries no context, the context is taken from the
                // "CommandContext" entry of the event data.
                IProtectedContext context = e.Context ?? 
                                            (IProtectedContext) e.EventInformation.GetData("CommandContext");
                Addin.ThrowBusyExceptionIfAnyMechanicalEditorBusy(context);
            }
        }

        class AboutToRevert : AboutTo
        {
            public override void HandleEvent(object sender, FrameworkEventArgs e)
            {
                base.HandleEvent(sender, e);
                // This line runs only if the base busy check did not throw, so windows stay open
                // when the revert is blocked.
                Addin.CloseAllSimulationWindows(e.Context);
            }
        }

        class AboutToReplace: AboutTo
        {
            public override void HandleEvent(object sender, FrameworkEventArgs e)
            {
                base.HandleEvent(sender, e);
                Addin.CloseAllSimulationWindows(e.Context);
                // Once the windows are closed, job status monitors are asked to stop and the
                // ProjectEverSaved flag is cleared.
                JobStatusManager.Instance.RequestStopMonitors();
                Addin.StaticHelper.ProjectEverSaved = false;
            }
        }

        /// <summary>
        /// This handler does not derive from AboutTo and uses e.Context directly, without the
        /// CommandContext fallback.
        /// </summary>
        class AboutToDelete
        {
            public void HandleEvent(object sender, FrameworkEventArgs e)
            {
                // The "DataContainers" entry limits both checks below to the containers being
                // deleted, and either check can throw to block the delete.
                var messageContainer = (ReadOnlyCollection<DataContainerReference>)e.EventInformation.GetData("DataContainers");

                Addin.ThrowBusyExceptionIfAnyMechanicalEditorBusy((IProtectedContext)e.Context, messageContainer);
                Addin.ThrowExceptionIfMechanicalHasPendingResults((IProtectedContext)e.Context,messageContainer);
            }
        }

        class AboutToExit : AboutTo
        {
            public override void HandleEvent(object sender, FrameworkEventArgs e)
            {
                base.HandleEvent(sender, e);
                IProtectedContext context = e.Context ??
                                            (IProtectedContext)e.EventInformation.GetData("CommandContext");
                // The pending-upload check runs after the base busy check, so an exit can be
                // blocked by either one.
                Addin.ThrowBusyExceptionIfMechanicalHasPendingUpload(context);
            }
        }

        internal AboutToEventHandler()
        {
            aboutTo = new AboutTo();
            aboutToDelete = new AboutToDelete();
            aboutToReplace = new AboutToReplace();
            aboutToRevert = new AboutToRevert();
            aboutToExit = new AboutToExit();

            FrameworkEvents instance = FrameworkEvents.Instance;
            instance.ProjectAboutToRevert += aboutToRevert.HandleEvent;
            instance.ProjectAboutToReplace += aboutToReplace.HandleEvent;
            // The plain AboutTo check serves the save, update, archive and unarchive events.
            instance.ProjectAboutToSave += aboutTo.HandleEvent;
            instance.SystemAboutToDelete += aboutToDelete.HandleEvent; 
            instance.AboutToUpdateProject +=  aboutTo.HandleEvent; 
            instance.ProjectAboutToArchive += aboutTo.HandleEvent;
            instance.ProjectAboutToUnarchive += aboutTo.HandleEvent;

            // The exit event is raised through UIEvents rather than alongside the project events.
            instance.UIEvents.ApplicationAboutToExit += aboutToExit.HandleEvent;
        }

        private AboutTo aboutTo;
        private AboutToDelete aboutToDelete;
        private AboutToReplace aboutToReplace;
        private AboutToRevert aboutToRevert;
        private AboutToExit aboutToExit;
    }
}
