/*
 * Subscribes in its constructor to framework design-point events and to the design-point update
 * event source, so creating an instance is what wires this behavior. Before the base design point
 * changes, and when an update of all design points or an update via RSM starts running, every
 * container of the add-in's type gets an exit command. After a design point has changed, each data
 * object in those containers that implements IUpdateFileReferenceDuringDesignPointChange is asked
 * to update itself with the event's context.
 */
#region DesignPointEventHandler


using Melmedex.Addins.Infrastructure.Events;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.ProjectSchematic.Events;

using Melmedex.Addins.Infrastructure.StaticHelpers;


namespace Melmedex.ICEMCFD.Events
{
    internal class DesignPointEventHandler
    {
        internal DesignPointEventHandler()
        {
            FrameworkEvents current = FrameworkEvents.Instance;
            current.DesignPointAboutToChange += DesignPointAboutToChange;
            current.DesignPointChanged += frameworkEvents_DesignPointChanged;
            DesignPointEventSource.GetEventSource().Update += DesignPointsAboutToUpdate;
        }

        void frameworkEvents_DesignPointChanged(object sender, FrameworkEventArgs e)
        {
            foreach (DataContainerReference dataContainerReference in e.Context.Project.GetContainersByType(Constants.ContainerType))
            {
                // A direct cast, so a container object of another type under Addin.ContainerKey
                // throws InvalidCastException.
                DataObjectContainer objectContainer = (DataObjectContainer)e.Context.Project.GetContainerObject(dataContainerReference, Addin.ContainerKey);

                foreach (DataObject dataObject in objectContainer.GetAllDataObjects())
                {
                    IUpdateFileReferenceDuringDesignPointChange designPointChangeInterface = dataObject as IUpdateFileReferenceDuringDesignPointChange;

                    if (designPointChangeInterface != null)
                    {
                        designPointChangeInterface.Update(e.Context);
                    }
                }
            }
        }

        void DesignPointAboutToChange(object sender, FrameworkEventArgs eventArgs)
        {
            // The event data must carry a bool under this key; the unboxing cast throws if the
            // value is missing or of another type.
            bool changeBaseDesignPoint = (bool)eventArgs.EventInformation.GetData("ChangeBaseDesignPoint");

            // A change that does not touch the base design point leaves the editors open.
            if (!changeBaseDesignPoint)
            {
                return;
            }

            CloseAllEditors(eventArgs.Context);
        }

        void DesignPointsAboutToUpdate(object sender, UpdateEventArgs eventArgs)
        {
            // Only these two update kinds close editors; any other update is ignored.
            if (UpdateEventHelper.IsUpdateAllDesignPointsUpdate(eventArgs)
                    || UpdateEventHelper.IsProjectUpdateViaRsm(eventArgs))
            {
                // Acts only at the start of the run, not at later action states; the cast below
                // throws InvalidCastException if the args are not CommandContextEventArgs.
                if (eventArgs.ActionState == ActionState.Run_Started)
                {
                    CloseAllEditors(((CommandContextEventArgs)eventArgs).Context);
                }
            }
        }

        static void CloseAllEditors(IFullContext context)
        {
            foreach (DataContainerReference container in context.Project.GetContainersByType(Constants.ContainerType))
            {
                // Each exit waits to complete before the next container is handled, with false
                // passed for every container.
                ExitInvoker.InvokeAndWait(context, container, false);
            }
        }
    }
}
#endregion // DesignPointEventHandler
