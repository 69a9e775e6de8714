/*
 * Reacts to two named events: on application exit it asks each Icepak setup container whether it
 * is busy and throws an ApplicationBusyException if one is, and on a coordinate map change it
 * resolves the project schematic view and sets a title for every setup container. Each title pairs
 * the first letter of the container's grid label with the display text of the system that owns it.
 * IsMatch admits only these two event names, and the two static helpers can also be called on
 * their own.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.IcePak.Commands;
using static Melmedex.IcePak.Core.Addin;
using Melmedex.IcePak.Queries;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;

namespace Melmedex.IcePak.GUI
{
    internal class ViewRefreshedObserver: IEventObserver, IEventFilter
    {
        /// <summary>
        /// Gets called when the view coordinate map changes or the application is about to exit.
        /// </summary>
        public void Receive(IEvent eventInfo)
        {
            if (eventInfo.Name == "ApplicationAboutToExit")
            {
                IProtectedContext context = eventInfo.GetData("CommandContext") as IProtectedContext;
                ApplicationBusy(context);
            }
            else if (eventInfo.Name == "View Coordinate Map Changed")
            {
                // fire every time the view is refreshed
                ViewCoordinateMapChangedEvent evt = (eventInfo as ViewCoordinateMapChangedEvent);
                if (evt == null)
                {
                    return;
                }

                // no need to do anything, if the view refreshed event is fired by the system create component         
                if (evt.Source.Contains("Toolbox"))
                {
                    return;
                }

                // If the event came from another view, the schematic view is looked up in the same
                // workspace, so coordinates are always read from the schematic's map.
                ProjectSchematic.View.ProjectSchematicView schematicView;
                if (evt.View.Name != "ProjectSchematic")
                {
                    schematicView = evt.View.Workspace.GetView("ProjectSchematic") as ProjectSchematic.View.ProjectSchematicView;
                }
                else
                {
                    schematicView = evt.View as ProjectSchematic.View.ProjectSchematicView;
                }

                // get the container corresponding to the icepak setups
                foreach (var dcRef in CurrentContext.AsQueryContext.Project.GetContainersByType(ContainerInfo.SetupContainerType))
                {
                    // This can be null when the container has no components, and it is passed on
                    // as is.
                    string display_text = GetDisplayText(CurrentContext.AsCommandContext, dcRef);
                    SetApplicationTitle.InvokeAndWait(CurrentContext.AsCommandContext, dcRef, GetCoordForContainer(schematicView, dcRef), display_text);
                }
            }
        }

        /// <summary>
        /// Takes the first coordinate mapped to the container, turns it into an alphabetic label
        /// and keeps only its first character, so a label of "AB" gives "A". If the map has no
        /// entry or an empty list, the result is an empty string.
        /// </summary>
        public static string GetCoordForContainer(ProjectSchematic.View.ProjectSchematicView view, DataContainerReference dcRef)
        {

            List<Coordinate> coords;
            string alphaCoord = string.Empty;
            if (view.CoordinateMap.TryGetValue(dcRef, out coords))
            {
                if (coords.Count > 0)
                {
                    alphaCoord = IDManager.GetAlphabeticLabelFromCoordinate(coords[0]);
                }
            }

            return alphaCoord.Length > 0 ? alphaCoord.Substring(0,1) : alphaCoord;
        }

        /// <summary>
        /// Uses the first component that belongs to the container and walks up to its owning
        /// system, then reads that system's DisplayText. The result is null when there are no
        /// components or the property is not a string.
        /// </summary>
        public static string GetDisplayText(IProtectedContext context, DataContainerReference container)
        {
            var components = GetComponentsForContainerQuery.InvokeAndWait(context, container, false);
            if (components.Count == 0)
            {
                return null;
            }

            // navigate to the system schematic view component that contains the IcePak Setup
            var system = GetSystemForComponentQuery.InvokeAndWait(context, components[0]);
            string title;
            // The read lock covers only the property read, and the using block releases it even if
            // the read throws.
            using (context.ContainerReadLock(system.Container))
            {
                title = context.Project.GetProperty(system, "DisplayText") as string;
            }

            return title;
        }

        /// <summary>
        /// Stops at the first busy container. With no setup containers, result stays false and
        /// nothing is thrown.
        /// </summary>
        private void ApplicationBusy(IProtectedContext context)
        {
            bool result = false;
            // get the container corresponding to the icepak setups
            foreach (var dcRef in context.Project.GetContainersByType(ContainerInfo.SetupContainerType))
            {
                result = IsIcepakBusy.InvokeAndWait(context, dcRef);
                if (result)
                {
                     break;
                }
            }

            if (result == true)
            {
                throw new ApplicationBusyException(Message.Format("Icepak is currently busy. Please wait for currently executing operation to finish"));
            }
        }


        /// <summary>
        /// These names must stay in step with the ones tested in Receive; any other event name
        /// returns false.
        /// </summary>
        public bool IsMatch(IEvent eventInfo)
        {
            if ((eventInfo.Name == "View Coordinate Map Changed") || (eventInfo.Name == "ApplicationAboutToExit"))
            {
                return true;
            }
            return false;
        }
    }
}
