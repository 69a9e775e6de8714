/*
 * Checks project and application "about to" events so that a busy Mechanical editor can stop the
 * pending operation. The constructor creates one handler object per behaviour and subscribes them
 * to the shared FrameworkEvents.Instance, so simply constructing the class activates them. Save,
 * update, archive, unarchive and application exit all share the plain AboutTo check. Revert and
 * replace run that same check first and then close simulation windows. Replace also resets flags
 * held in Addin.StaticHelper. Delete passes the affected data containers to the busy check.
 */
using System;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Meshing.Core.Commands
{
    internal class AboutToEventHandler
    {
        private AboutTo aboutTo;
        private AboutToDelete aboutToDelete;
        private AboutToReplace aboutToReplace;
        private AboutToRevert aboutToRevert;

        /// <summary>
        /// Each handler object is created before it is subscribed, because the delegates are bound
        /// to these instances. One AboutTo instance serves five different events.
        /// </summary>
        internal AboutToEventHandler()
        {
            aboutTo = new AboutTo();
            aboutToDelete = new AboutToDelete();
            aboutToReplace = new AboutToReplace();
            aboutToRevert = new AboutToRevert();

            var instance = FrameworkEvents.Instance;
            instance.ProjectAboutToRevert += aboutToRevert.HandleEvent;
            instance.ProjectAboutToReplace += aboutToReplace.HandleEvent;
            instance.ProjectAboutToSave += aboutTo.HandleEvent;
            instance.SystemAboutToDelete += aboutToDelete.HandleEvent;
            instance.AboutToUpdateProject += aboutTo.HandleEvent;
            instance.ProjectAboutToArchive += aboutTo.HandleEvent;
            instance.ProjectAboutToUnarchive += aboutTo.HandleEvent;
            instance.UIEvents.ApplicationAboutToExit += aboutTo.HandleEvent;
        }

        interface IAboutTo
        {
            void HandleEvent(System.Object sender, FrameworkEventArgs e);
        }

        /// <summary>
        /// A busy exception thrown from here propagates out of the event call. Subclasses call this
        /// first, so nothing after base.HandleEvent runs when an editor is busy.
        /// </summary>
        class AboutTo : IAboutTo
        {
            public virtual void HandleEvent(System.Object sender, FrameworkEventArgs e)
            {
                var context = e.Context;
                // If the event carries no context, the command context is read from the event's
                // data under "CommandContext". A missing entry gives a null context to the busy
                // check.
                if (context == null)
                    context = (IFullContext)e.EventInformation.GetData("CommandContext");
                Addin.ThrowBusyExceptionIfAnyMechanicalEditorBusy(context);
            }
        }

        class AboutToRevert : AboutTo
        {
            public override void HandleEvent(System.Object sender, FrameworkEventArgs e)
            {
                base.HandleEvent(sender, e);
                // This runs only after the busy check passed. It uses e.Context directly, not the
                // fallback context used by the base check.
                Addin.CloseAllSimulationWindows(e.Context);
            }
        }

        class AboutToReplace : AboutTo
        {
            public override void HandleEvent(System.Object sender, FrameworkEventArgs e)
            {
                base.HandleEvent(sender, e);
                Addin.CloseAllSimulationWindows(e.Context); 

                // Replacing the project resets this shared flag on every replace event, whatever
                // the event's source is.
                Addin.StaticHelper.ProjectEverSaved = false;
                // Only a replace that comes from "OpenCommand" also clears the linking-upgrade
                // flag. Any other source leaves that flag as it was.
                if (e.EventInformation.Source == "OpenCommand")
                {
                    Addin.StaticHelper.ShouldCauseMechanicalToUpgradeMechanicalSystemLinking = false;
                }
            }
        }

        /// <summary>
        /// This class does not derive from AboutTo because the delete check also needs the list of
        /// affected containers.
        /// </summary>
        class AboutToDelete
        {
            public void HandleEvent(System.Object sender, FrameworkEventArgs e)
            {
                // The "DataContainers" entry is cast straight to a read-only collection, so a
                // value of any other type throws InvalidCastException.
                var dataContainers = (System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference>)e.EventInformation.GetData("DataContainers");

                Addin.ThrowBusyExceptionIfAnyMechanicalEditorBusy(e.Context, dataContainers);
            }
        }
    }
}
