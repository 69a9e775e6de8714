/*
 * Sets the Icepak application title again when the display text of an Icepak system changes.
 * IsMatch lets through only "EntityModified" events on the "Data" topic. Receive then uses
 * getSystemNameFromEntityModifiedEvent to keep only systems whose base name is "IPK" and whose
 * changed properties include "DisplayText", reading the new text under a container read lock. It
 * then looks up the system's setup container and its schematic column letter, and passes both with
 * the new name to SetApplicationTitle. Every step returns quietly when data is missing.
 */
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.IceUtils;
using Melmedex.Icepak.GUI;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using System;
using System.Collections.Generic;
using Melmedex.IcePak.Commands;
using Melmedex.IcePak.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.FileManagement;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI.Standard;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using System.Collections.ObjectModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.IcePak.GUI
{
    class EntityModifiedObserver : IEventObserver, IEventFilter
    {
        /// <summary>
        /// Returns the first character of the alphabetic label of the container's first schematic
        /// coordinate, or an empty string when the map holds no coordinates for it. For example, a
        /// label of "B" gives "B".
        /// </summary>
        public static string GetCoordForContainer(ProjectSchematicView view, DataContainerReference dcRef)
        {
            List<Melmedex.UI.Coordinate> coords;
            string rowName = string.Empty;

            // The return value of TryGetValue is ignored, and a missing key leaves coords null,
            // which the check below handles.
            view.CoordinateMap.TryGetValue(dcRef, out coords);

            if (coords != null && coords.Count > 0)
            {
                rowName = Melmedex.UI.IDManager.GetAlphabeticLabelFromCoordinate(coords[0]);
                return rowName.Substring(0, 1);
            }
            else
            {
                return string.Empty;
            }
        }

        // for DisplayText changes of icepak system
        public void Receive(IEvent eventInfo)
        {

            string immutableName, displayName;
            DataReference system;
            getSystemNameFromEntityModifiedEvent(eventInfo, out immutableName, out displayName, out system);

            // Both names are empty when the event was filtered out, because
            // getSystemNameFromEntityModifiedEvent sets them only for a matching IPK system.
            if (immutableName == "" && displayName == "")
                return;

            System.Console.WriteLine("EntityModifiedObserver: immutableName = " + immutableName + "  displayName = " + displayName);
            // Without an active schematic view there is no coordinate to compute, so the event is
            // ignored.
            ProjectSchematicView schematic = UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic") as ProjectSchematicView;

            if (schematic == null)
                return;

            DataContainerReference dcRef = null;
            // The container list of the system entity is read while holding a read lock on the
            // system's container.
            using (CurrentContext.AsQueryContext.ContainerReadLock(system.Container))
            {
                dcRef = this.GetDataContainerReferenceByContainerType(Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType, CurrentContext.AsQueryContext, system);
            }
            if (dcRef == null)
                return;
            // The title gets the column letter from GetCoordForContainer together with the new
            // display name.
            Commands.SetApplicationTitle.InvokeAndWait(CurrentContext.AsCommandContext, dcRef, GetCoordForContainer(schematic, dcRef), displayName);
        }

        /// <summary>
        /// Returns the first container owned by the system entity whose type equals the given type,
        /// or null when the reference is not a SystemEntity or no owned container matches.
        /// </summary>
        private DataContainerReference GetDataContainerReferenceByContainerType(string type, IQueryContext context, DataReference system)
        {
            SystemEntity entity = null;
            if (context.Project.Implements<SystemEntity>(system))
            {
                entity = context.Project.Bind<SystemEntity>(system);
                foreach (var container in entity.ContainsContainers)
                {
                    if (context.Project.GetContainerType(container) == type)
                    {
                        return container;
                    }
                }
            }
            return null;
        }

        private void getSystemNameFromEntityModifiedEvent(IEvent eventInfo, out string immutableName, out string displayName, out DataReference dataRef)
        {
            dataRef = null;
            // All outputs start empty or null, so every early return below signals "not relevant"
            // to Receive.
            immutableName = displayName = "";
            StandardDataEvent sde = eventInfo as StandardDataEvent;
            if (sde == null)
                return;
            DataReference system = sde.GetData("Entity") as DataReference;
            if (system == null)
                return;

            // Only system-level entities are considered; changes to other entity types are
            // ignored.
            if (system.Type != "System")
                return;

            // Only react when the DisplayText property of the system has been modified.
            ReadOnlyCollection<string> properties = sde.GetData("Properties") as ReadOnlyCollection<string>;
            // An event without a "Properties" collection is not relevant.
            if (properties == null)
                return;
            // This flag is set when "DisplayText" appears among the changed properties, and the
            // loop stops at the first match.
            bool propertyContainingContainerMoved = false;
            foreach (string property in properties)
            {
                if (property == "DisplayText")
                {
                    propertyContainingContainerMoved = true;
                    break;
                }
            }

            if (!propertyContainingContainerMoved)
                return;

            // Systems with any other base name leave the outputs empty, so only Icepak systems
            // update the title.
            if (system.BaseName == "IPK")
            {
                IFullContext context = sde.GetData("CommandContext") as IFullContext;
                string dName;
                // The new display text is read from the command context carried by the event,
                // under a read lock on the system's container.
                using (context.ContainerReadLock(system.Container))
                {
                    dName = context.Project.GetProperty(system, "DisplayText") as string;
                }
                displayName = dName;
                immutableName = system.Name;
                dataRef = system;
            }
        }

        #region IEventFilter Members

        /// <summary>
        /// Lets through only entity-modified events on the data topic, so Receive never sees other
        /// events.
        /// </summary>
        public bool IsMatch(IEvent eventInfo)
        {
            return eventInfo.Name == "EntityModified" && eventInfo.Topic == "Data";
        }
        #endregion
    }
}
