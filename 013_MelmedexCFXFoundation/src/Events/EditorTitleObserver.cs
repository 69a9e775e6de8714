using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel;
using Melmedex.UI.Toolkit;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using Melmedex.ProjectSchematic.Data;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Observer responsible for providing updated system title and coordinate information to the relevant SourceDataObject.
    /// </summary>
    /// <remarks>
    /// Handles subscription to events broadcast by the Project Schematic and Event Manager, as well as the
    /// lifetime observer API used by the SourcDataObject. When the data object noitifies the observer that
    /// it is being destroyed, the appropriate unsubscription is done to ensure that no further notification
    /// is attempted.
    /// </remarks>
    internal class EditorTitleObserver : ISourceDataLifetimeObserver
    {
        private DisplayNameObserver _displayNameObs;
        private MasterCellObserver _masterCellObs;
        private CoordinatesObserver _coordsObs;

        #region ----------------------------- Static Methods ---------------------------------------

        public static void Attach(IProtectedContext context, SourceDataObject srcDO)
        {
            // Outside an interactive session there is no editor title to maintain, so no observer
            // is created.
            if (UIManager.IsRunningInteractively)
            {
                // The instance is not stored here; it stays reachable through the lifetime
                // observer registered at the end of the constructor and through the event
                // subscriptions of its three inner observers.
                new EditorTitleObserver(context, srcDO);
            }
        }
        #endregion
        #region ----------------------------- Constructor and Destructor ---------------------------

        private EditorTitleObserver(IProtectedContext context, SourceDataObject srcDO)
        {            
            var pswView = UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic") as ProjectSchematicView;

            // The coordinate and system name are set once up front because the inner observers
            // only react to later changes and would leave the title empty until the first event.
            string coord = FirstContainerCoordinate(pswView, srcDO.Container.ContainerReference);
            string sysName = FoundationAddin.GetSystemDisplayName(context, srcDO.Container.ContainerReference);
            
            srcDO.SetEditorCoordinates(coord);
            srcDO.SetEditorSystemName(sysName);

            _displayNameObs = new DisplayNameObserver(srcDO);
            _coordsObs = new CoordinatesObserver(srcDO);
            _masterCellObs = new MasterCellObserver(srcDO);

            // Registration comes last, so OnEnding can only run after all three inner observers
            // exist and their fields are non-null.
            srcDO.AttachLifetimeObserver(this);
        }
        #endregion
        #region -------------- Implementation of ISourceDataLifetimeObserver ---------------------

        /// <summary>
        /// Called by the SourceDataObject when it is being destroyed.
        /// </summary>
        public virtual void OnEnding()
        {
            // Each inner observer removes its own subscription; skipping any of them leaves an
            // event source calling into a destroyed SourceDataObject.
            _displayNameObs.Unsubscribe();
            _coordsObs.Unsubscribe();
            _masterCellObs.Unsubscribe();
        }
        #endregion
        #region ------------------------------ General Methods -----------------------------------

        /// <summary>
        /// Returns a single coordinate corresponding to the containing system or cell of the SourceDataObject
        /// </summary>
        /// <param name="dcRef">Reference used to identify the proper system or cell container.</param>
        /// <remarks>
        /// A container may have multiple coordinates in the Project Schematic. The editor title only reports
        /// one coordinate, however, so the first coordinate an arbitrary choice.
        /// </remarks>
        private static string FirstContainerCoordinate(View view, DataContainerReference dcRef)
        {
            List<Coordinate> coords;
            // When the container has no entry in the map, or an empty list, the result is null
            // rather than an exception. Only the first coordinate is used even when the container
            // appears in several places.
            if (view.CoordinateMap.TryGetValue(dcRef, out coords) && coords.Count > 0)
            {
                return IDManager.GetAlphabeticLabelFromCoordinate(coords[0]);
            }
            return null;
        }

        /// <summary>
        /// Returns every label for the container, or an empty list when it has no coordinates.
        /// </summary>
        private static List<string> AllContainerCoordinates(View view, DataContainerReference dcRef)
        {
            var results = new List<string>();
            List<Coordinate> cells;
            if(view.CoordinateMap.TryGetValue(dcRef, out cells))
            {
                foreach(var coord in cells)
                {
                    var label = IDManager.GetAlphabeticLabelFromCoordinate(coord);
                    results.Add(label);
                }
            }
            return results;
        }
        #endregion
        #region ------------------------- DisplayNameObserver class ------------------------------

        /// <summary>
        /// Used to respond to updates to the system DisplayText property.
        /// </summary>
        private class DisplayNameObserver : IEventObserver, IEventFilter
        {
            private SourceDataObject _srcData;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="srcData">Reference used to identify the proper system or cell container.</param>
            public DisplayNameObserver(SourceDataObject srcData)
            {
                _srcData = srcData;
                EventManager.FrameworkInstance.Subscribe(this, this);
            }

            /// <summary>
            /// Implements the IEventFilter interface.
            /// </summary>
            /// <param name="eventInfo">Standard data event</param>
            /// <returns>True for an EntityModified event pertaining to relevant system DisplayText change.</returns>
            public bool IsMatch(IEvent eventInfo)
            {
                // Only EntityModified standard data events pass; any other event type is rejected
                // before its data is read.
                var evt = eventInfo as StandardDataEvent;
                if(evt == null || eventInfo.Name != "EntityModified")
                {
                    return false;
                }

                var context = evt.GetData("CommandContext") as IFullContext;
                // The checks run from cheapest to most expensive, so the locked walk over system
                // components happens only when DisplayText is among the modified properties.
                return context != null && DisplayTextHasChanged(evt) && IsRelevantSystemChange(context, evt);
            }

            /// <summary>
            /// Implements the IEventObserver interface.
            /// </summary>
            /// <param name="eventInfo">Standard data event</param>
            /// <remarks>
            /// The only properties of interest for changed DisplayText are the relevant system (coupling)
            /// and master cell container (solo cell) references. For coupling, the DisplayText retrieved
            /// using the system reference represents the full coupled system name. For solo cells, the
            /// DisplayText retrieved using the master cell reference is the solo cell name.
            /// </remarks>
            public void Receive(IEvent eventInfo)
            {
                var evt = eventInfo as StandardDataEvent;
                var context = evt.GetData("CommandContext") as IFullContext;
                var entity = evt.GetData("Entity") as DataReference;
                string sysname;
                // The property is read under the container read lock so the name cannot change
                // while it is being fetched.
                using (context.ContainerReadLock(entity.Container))
                {
                    sysname = context.Project.GetProperty(entity, "DisplayText") as string;
                }
                _srcData.SetEditorSystemName(sysname);
            }

            /// <summary>
            /// Called by EditorTitleObserver when attempting to disassociate from the SourceDataObject
            /// </summary>
            public void Unsubscribe()
            {
                // The framework event manager may already be gone at shutdown, in which case there
                // is nothing to unsubscribe from.
                if(EventManager.FrameworkInstance != null)
                {
                   EventManager.FrameworkInstance.Unsubscribe(this);
                }
            }

            private bool DisplayTextHasChanged(StandardDataEvent sdEvent)
            {
                var modifiedProps = sdEvent.GetData("Properties") as IEnumerable<string>;
                return modifiedProps != null && ListOperations.Contains("DisplayText", modifiedProps);
            }

            private bool IsRelevantSystemChange(IQueryContext context, StandardDataEvent sdEvent)
            {
                // First check: is this is an update for a system?
                var srcRef = sdEvent.GetData("Entity") as DataReference;
                // Only System entities are considered. A system counts as relevant when one of its
                // components keeps its data in this object's container and is the master for that
                // data.
                if (srcRef != null && srcRef.Type == "System")
                {
                    using (context.ContainerReadLock(srcRef.Container))
                    {
                        // second check: is it (or was it) relevant to "this" source data object
                        var comps = (List<DataReference>)context.Project.GetProperty(srcRef, "Components");
                        foreach (var c in comps)
                        {
                            var cec = context.Project.Bind<ComponentEntity>(c);
                            // Shared non-master components are excluded, so a system that only
                            // references this data does not rename the editor.
                            if (cec.DataContainer != null && cec.DataContainer.Equals(_srcData.GetDataReference().Container) &&
                                cec.DataSharing == ComponentShare.Master)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }
        #endregion
        #region ------------------------- CoordinatesObserver class ------------------------------

        /// <summary>
        /// Used to determine whether the cell or system coordinate system has changed
        /// </summary>
        private class CoordinatesObserver : IEventObserver, IEventFilter
        {
            private SourceDataObject _srcData;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="srcData">The SourceDataObject to be updated when relevant changes occur.</param>
            public CoordinatesObserver(SourceDataObject srcData)
            {
                _srcData = srcData;
                UIManager.Instance.EventManager.Subscribe(this, this);
            }

            /// <summary>
            /// Implements the IEventFilter interface.
            /// </summary>
            /// <param name="eventInfo">The event to test for relevance.</param>
            /// <returns>True for a View Refreshed event with the Toolbox as the source.</returns>
            public bool IsMatch(IEvent eventInfo)
            {
                // Only refreshes raised from the Toolbox count. These are taken as the signal that
                // a system or cell may have moved in the schematic.
                return eventInfo.Name == "View Refreshed" && 
                    ((ViewRefreshedEvent)eventInfo).Source.Contains("Toolbox");
            }

            /// <summary>
            /// Implements the IEventObserver interface.
            /// </summary>
            /// <param name="eventInfo">The event to be processed.</param>
            /// <remarks>
            /// Used to detect movement of a system or cell in the Project Schematic. Gets the first graphical 
            /// coordinate for the system or cell container and updates the relevant source data object.
            /// </remarks>
            public void Receive(IEvent eventInfo)
            {
                var evt = eventInfo as ViewRefreshedEvent;
                // A refresh of another view still resolves the Project Schematic view of the same
                // workspace, because coordinates are looked up there.
                var pswView = ((evt.View.Name == "ProjectSchematic") ? evt.View : evt.View.Workspace.GetView("ProjectSchematic")) as ProjectSchematicView;
                _srcData.SetEditorCoordinates(FirstContainerCoordinate(pswView, _srcData.GetDataReference().Container));                
            }

            /// <summary>
            /// Called by EditorTitleObserver when attempting to disassociate from the SourceDataObject
            /// </summary>
            public void Unsubscribe()
            {
                if(UIManager.Instance != null && UIManager.Instance.EventManager != null)
                {
                    UIManager.Instance.EventManager.Unsubscribe(this);
                }
            }
        }
        #endregion
        #region ------------------------- MasterCellObserver class -------------------------------------------

        private class MasterCellObserver : IEventObserver, IEventFilter
        {
            private SourceDataObject _srcData;

            public MasterCellObserver(SourceDataObject srcData)
            {
                _srcData = srcData;
                EventManager.FrameworkInstance.Subscribe(this, this);
            }

            public bool IsMatch(IEvent eventInfo)
            {
                // The name check comes before the cast and the entity binding, so unrelated events
                // cost no lock.
                if(eventInfo.Name != "EntityModified")
                {
                    return false;
                }

                var sdEvent = eventInfo as StandardDataEvent;
                var srcCell = GetCellEntityFromEvent(sdEvent);
                
                // The title changes only when this object's own cell has had its DataSharing
                // changed and is now the master, meaning the cell has become a solo cell.
                return IsRelevantCell(srcCell) && HasDataSharingChanged(sdEvent) && IsMasterCell(srcCell);
            }

            /// <summary>
            /// Responds to an event that a cell has just become a master cell.
            /// </summary>
            /// <param name="eventInfo">The event to be processed.</param>
            /// <remarks>
            /// Sets the Editor Title to read the solo cell name.
            /// </remarks>
            public void Receive(IEvent eventInfo)
            {
                var sdEvent = eventInfo as StandardDataEvent;
                var cell = GetCellEntityFromEvent(sdEvent);
                var context = sdEvent.GetData("CommandContext") as IFullContext;

                // A cell that belongs to no system leaves the title unchanged.
                var sysRef = GetSystemReferenceFromCell(context, cell.GetDataReference());
                if(sysRef != null)
                {
                    string soloname;
                    using(context.ContainerReadLock(sysRef.Container))
                    {
                        soloname = context.Project.GetProperty(sysRef, "DisplayText") as string;
                    }
                    _srcData.SetEditorSystemName(soloname);
                }
            }

            /// <summary>
            /// Called by EditorTitleObserver when attempting to disassociate from the SourceDataObject
            /// </summary>
            public void Unsubscribe()
            {
                if (EventManager.FrameworkInstance != null)
                {
                    EventManager.FrameworkInstance.Unsubscribe(this);
                }
            }

            private ComponentEntity GetCellEntityFromEvent(StandardDataEvent sdEvent)
            {
                // The result is null for a missing event, a missing entity, or an entity that is
                // not a Component. IsRelevantCell relies on this null.
                ComponentEntity entity = null;
                if(sdEvent != null)
                {
                    var context = sdEvent.GetData("CommandContext") as IFullContext;
                    var entityRef = sdEvent.GetData("Entity") as DataReference;

                    if (entityRef != null && entityRef.Type == "Component")
                    {
                        using (context.ContainerReadLock(entityRef.Container))
                        {
                            entity = context.Project.Bind<ComponentEntity>(entityRef);
                        }
                    }
                }

                return entity;
            }

            private bool IsRelevantCell(ComponentEntity cell)
            {
                return cell != null && cell.DataContainer != null &&
                    cell.DataContainer.Equals(_srcData.GetDataReference().Container);
            }

            private bool HasDataSharingChanged(StandardDataEvent sdEvent)
            {
                var modifiedProps = sdEvent.GetData("Properties") as IEnumerable<string>;
                return modifiedProps != null && ListOperations.Contains("DataSharing", modifiedProps);
            }

            private bool IsMasterCell(ComponentEntity cell)
            {
                return cell.DataSharing == ComponentShare.Master;
            }

            private DataReference GetSystemReferenceFromCell(IQueryContext context, DataReference cell)
            {
                var prj = context.Project;
                // Every system in the schematic container is scanned under a single read lock, and
                // the first one whose Components list contains the cell is returned.
                var schematicRef = prj.GetStaticContainer("Schematic");
                using (context.ContainerReadLock(schematicRef))
                {
                    // foreach system ...
                    foreach (var sysRef in prj.GetDataReferencesByType(schematicRef, "System"))
                    {
                        // ... check for the cell reference in the list
                        if (ListOperations.Contains(cell, (IEnumerable<DataReference>)prj.GetProperty(sysRef, "Components")))
                        {
                            return sysRef;
                        }
                    }
                }
                return null;
            }
        }
        #endregion
    }
}
