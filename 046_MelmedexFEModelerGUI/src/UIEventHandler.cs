/*
 * Connects the FE modeler GUI to framework-wide UI events: a view coordinate change refreshes all
 * systems for the project schematic, and application exit asks each FEM setup whose editor status
 * flag is set to finish its interactions and exit. Addin creates one instance on interactive load
 * and calls Detach on unload.
 */
namespace Melmedex.FEModeler.GUI
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.UI;
    using Melmedex.Addins.Infrastructure.Events;
    using Melmedex.FEModeler.Core.Commands;
    using Melmedex.FEModeler.Core.Queries;
    using Melmedex.FEModeler.Core;
    using Melmedex.Core.Locale;

    /// <summary>
    /// Tha main class that will handled the UI events for the FEModeler GUI addin.
    /// </summary>
    internal class UIEventHandler
    {
        internal UIEventHandler()
        {
            FrameworkEvents events = FrameworkEvents.Instance;
            // The handlers are attached to the framework's event singleton. Detach removes them
            // when the add-in unloads.
            events.UIEvents.ViewCoordinateMapChanged += new EventHandler<FrameworkEventArgs>(frameworkEvents_ViewCoordinateMapChanged);
            events.UIEvents.ApplicationAboutToExit += new EventHandler<FrameworkEventArgs>(this.frameworkEvents_ApplicationAboutToExit);
        }

        internal void Detach()
        {
            FrameworkEvents events = FrameworkEvents.Instance;
            // Removal works with new delegates because delegates compare equal by target and
            // method.
            events.UIEvents.ViewCoordinateMapChanged -= new EventHandler<FrameworkEventArgs>(frameworkEvents_ViewCoordinateMapChanged);
            events.UIEvents.ApplicationAboutToExit -= new EventHandler<FrameworkEventArgs>(this.frameworkEvents_ApplicationAboutToExit);
        }

        private void frameworkEvents_ViewCoordinateMapChanged(object sender, FrameworkEventArgs e)
        {
            Melmedex.UI.ViewCoordinateMapChangedEvent viewChanged = e.EventInformation as Melmedex.UI.ViewCoordinateMapChangedEvent;
            // A view that is not a ProjectSchematicView reaches UpdateAllSystems as null through
            // the as cast.
            if (viewChanged != null)
                IDsOverviewer.UpdateAllSystems(CurrentContext.AsCommandContext, viewChanged.View as Melmedex.ProjectSchematic.View.ProjectSchematicView);
        }

        private void frameworkEvents_ApplicationAboutToExit(object sender, FrameworkEventArgs e)
        {
            // With no core add-in context there are no containers to query, so exit goes ahead
            // untouched.
            if (Addin.Context == null)
                return;
            foreach (var container in Addin.Context.Project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                Output<bool> closed = new Output<bool>();
                Output<bool> InteractRequestPending = new Output<bool>();
                EditorStatusInvoker.InvokeAndWait(Addin.Context, container, closed, InteractRequestPending, null);

                if (closed.Get())
                {
                    // Throwing ends the loop, so containers after a busy one are not asked to
                    // exit.
                    if (InteractRequestPending.Get())
                        throw new ApplicationBusyException(Melmedex.Core.Locale.Message.Format("Workbench cannot exit because the FEModeler Editor is busy."));

                    // Reached only when the status flag is set and no interaction request is
                    // pending.
                    ExitInvoker.InvokeAndWait(Addin.Context, container, ExitCommand.ExitOptions.FinishInteractions);
                }
            }
        }
    }
}
