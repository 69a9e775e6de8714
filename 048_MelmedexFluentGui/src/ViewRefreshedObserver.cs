/*
 * Updates the application title of each running Fluent setup container after a matching view
 * refresh, using the container's coordinate in the project schematic. IsMatch passes only events
 * named "View Refreshed", and only while FluentEventListener.ExportReportFinished is set. Receive
 * then finds the schematic view and calls UpdateAppTitle for every running container that has a
 * coordinate.
 */
namespace Melmedex.Fluent.Gui
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Events;
    using Melmedex.Fluent.Query;
    using Melmedex.ProjectSchematic.View;
    using Melmedex.UI;

    /// <summary>
    /// Defines the <see cref="ViewRefreshedObserver" />.
    /// </summary>
    internal class ViewRefreshedObserver : IEventObserver, IEventFilter
    {
        /// <summary>
        /// The GetSystemCoordForContainer.
        /// </summary>
        /// <param name="view">The <see cref="View"/>.</param>
        /// <param name="dcRef">The <see cref="DataContainerReference"/>.</param>
        /// <returns>The <see cref="string"/>.</returns>
        public static string GetSystemCoordForContainer(
            ProjectSchematicView view,
            DataContainerReference dcRef)
        {
            var uiIDs = new List<string>();
            // Every coordinate mapped to the container is turned into an alphabetic label, but
            // only the first one is used below.
            if (view.CoordinateMap.TryGetValue(dcRef, out var coords) == true)
            {
                foreach (Coordinate coord in coords)
                {
                    var uiID = IDManager.GetAlphabeticLabelFromCoordinate(coord);
                    uiIDs.Add(uiID);
                }
            }

            if (uiIDs.Count > 0)
            {
                // The last character is cut off, so a label of n characters yields its first n-1;
                // a container with no mapped coordinate yields null.
                return uiIDs[0].Substring(0, uiIDs[0].Length - 1);
            }

            return null;
        }

        /// <summary>
        /// The Receive event processor.
        /// </summary>
        /// <param name="eventInfo">The <see cref="IEvent"/>.</param>
        public void Receive(IEvent eventInfo)
        {
            var ev = eventInfo as ViewRefreshedEvent;
            if (ev == null)
            {
                return;
            }

            // Refreshes whose source mentions "Toolbox" are ignored.
            if (ev.Source.Contains("Toolbox"))
            {
                return;
            }

            ProjectSchematicView view;
            if (ev.View.Name == "ProjectSchematic")
            {
                view = ev.View as ProjectSchematicView;
            }
            else
            {
                // For any other view, the schematic view is looked up in that view's workspace; if
                // it is missing or is not a ProjectSchematicView, nothing is updated.
                view = ev.View.Workspace.GetView("ProjectSchematic", true) as ProjectSchematicView;
            }

            if (view == null)
            {
                return;
            }

            var refs = CurrentContext.AsQueryContext.Project
                .GetContainersByType("Melmedex.Fluent.Addin:SetupContainer");
            foreach (DataContainerReference dcRef in refs)
            {
                // only update wb title for running fluent
                if (Utilities.IsFluentRunning(CurrentContext.AsQueryContext, dcRef))
                {
                    var systemCoord =
                        ViewRefreshedObserver.GetSystemCoordForContainer(view, dcRef);
                    // Containers with no coordinate in the schematic are skipped.
                    if (systemCoord != null)
                    {
                        UpdateAppTitle.InvokeAndWait(CurrentContext.AsQueryContext, dcRef, systemCoord);
                    }
                }
            }
        }

        /// <summary>
        /// IsMatch method.
        /// </summary>
        public bool IsMatch(IEvent eventInfo)
        {
            return eventInfo.Name == "View Refreshed" && FluentEventListener.ExportReportFinished;
        }
    }
}
