using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.ProjectSchematic.View;

namespace Melmedex.Simulation.GUI
{
    /// <summary>
    /// This event handler is used to monitor the selection event in order to remove the properties created for MechanicalModel.
    /// After the CPS Refresh Geometry operation, the design point update tasks for 
    /// the selected Mechanical component are created in both the currently selected design point and the active one. 
    /// This event is observed after the Geometry Refresh operation. 
    /// If another design point is selected in the CPS, the properties relating to Mechanical update job executed are 
    /// removed and DefaultParameterizedPropertyGroups are added. This is done to ensure the extra properties are added based on the selected design point. 
    /// </summary>
    internal class RefreshIssueEventHandler : IEventObserver, IEventFilter
    {
        /// <summary>
        /// Created on the first GetInstance call and set back to null after one cleanup, so the
        /// next call builds and subscribes a fresh instance.
        /// </summary>
        private static RefreshIssueEventHandler _instance;
        /// <summary>
        /// References whose extra table properties are removed on the next selection in the
        /// Schematic layout. Callers fill the list through AdditionalDataReferences.
        /// </summary>
        private readonly List<DataReference> _additionalDataReferences = new List<DataReference>();
        /// <summary>
        /// Keeps Subscribe and Unsubscribe from being called twice.
        /// </summary>
        private bool _listeningToEvents;

        /// <summary>
        /// Constructor.
        /// </summary>
        private RefreshIssueEventHandler()
        {
            StartListeningToEvents();
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns></returns>
        internal static RefreshIssueEventHandler GetInstance()
        {
            return _instance ?? (_instance = new RefreshIssueEventHandler());
        }

        /// <summary>
        /// Gets additional dataRef.
        /// </summary>
        public List<DataReference> AdditionalDataReferences
        {
            get { return _additionalDataReferences; }
        }

        /// <summary>
        /// Starts listening for event that are of interest.
        /// </summary>
        private void StartListeningToEvents()
        {
            // Subscription happens only in an interactive session. Otherwise the flag stays false
            // and StopListeningToEvents does nothing.
            if (!_listeningToEvents && UIManager.IsRunningInteractively)
            {
                UIManager.Instance.EventManager.Subscribe(this);
                _listeningToEvents = true;
            }
        }

        /// <summary>
        /// Stops listening for event that are of interest.
        /// </summary>
        internal void StopListeningToEvents()
        {
            if (_listeningToEvents && UIManager.IsRunningInteractively)
            {
                UIManager.Instance.EventManager.Unsubscribe(this);
                _listeningToEvents = false;
            }
        }

        /// <summary>
        /// Process of interest events after receiving.
        /// </summary>
        /// <param name="eventInformation"></param>
        public void Receive(IEvent eventInformation)
        {
            HandleSelectionEvent(eventInformation);
        }

        /// <summary>
        /// Handle selection event.
        /// </summary>
        /// <param name="eventInformation"></param>
        private void HandleSelectionEvent(IEvent eventInformation)
        {
            UISelectionEvent selectionEvent = eventInformation as UISelectionEvent;
            if (selectionEvent == null)
            {
                return;
            }

            if (!(selectionEvent.View is ProjectSchematicView))
            {
                return;
            }

            // While the list is empty, selection events are ignored and the handler stays
            // subscribed.
            if (_additionalDataReferences.Count == 0)
            {
                return;
            }

            // Properties are removed only in the Schematic layout; in other layouts the list is
            // kept for a later event.
            if (selectionEvent.View.Workspace.Layout == "Schematic")
            {
                foreach (DataReference dataRef in _additionalDataReferences)
                {
                    // The check skips references that no longer carry properties, including
                    // duplicates already handled earlier in the loop.
                    if (DataReferenceTableModel.Instance.HasProperties(dataRef))
                    {
                        DataReferenceTableModel.Instance.RemoveProperties(dataRef);
                    }
                }
                // Clearing, unsubscribing and dropping the singleton together make each instance
                // perform a single cleanup.
                _additionalDataReferences.Clear();
                StopListeningToEvents();
                _instance = null;
            }
        }

        /// <summary>
        /// Determines whether it is a match.
        /// </summary>
        /// <param name="eventInformation"></param>
        public bool IsMatch(IEvent eventInformation)
        {
            // Returns false for every event; selection handling is done in Receive.
            return false;
        }
    }
}
