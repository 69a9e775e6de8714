/*
 * Tracks when DX system events should be ignored, exposed as IgnoreEvents. Connect subscribes once
 * to "System" data events and to schematic create and delete events; Disconnect undoes both and
 * resets state. Created entities that include a DX system raise the flag, and SystemFullyCreated
 * for a DX system lowers it. Deleting a parametric DX container also raises it, until that same
 * action is undone or redone.
 */
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.Commands;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    internal class SystemOperationsObserver : IEventObserver
    {
        public bool IgnoreEvents { get; private set; }

        private bool _connected;
        /// <summary>
        /// Deletion that raised the flag; only undo or redo of this action clears it.
        /// </summary>
        private ActionId _actionId;

        public void Connect()
        {
            if (_connected)
                return;

            // Stays null without a current query context and is passed as-is to SubscribeData.
            string workspaceName = null;

            IQueryContext context = CurrentContext.AsQueryContext;
            if (context != null)
            {
                workspaceName = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID).Name;
            }

            // only current ProjectSchematic Connections
            EventManager.FrameworkInstance.SubscribeData(this, "System", workspaceName, null);

            SchematicEventSource eventSource = SchematicEventSource.GetEventSource();

            eventSource.SystemFullyCreated += SchematicSystemFullyCreated;
            eventSource.ComponentsDelete += SchematicComponentsDelete;
            _connected = true;
        }

        public void Disconnect()
        {
            if (!_connected)
                return;

            EventManager.FrameworkInstance.Unsubscribe(this);

            var eventSource = SchematicEventSource.GetEventSource();
            eventSource.SystemFullyCreated -= SchematicSystemFullyCreated;
            eventSource.ComponentsDelete -= SchematicComponentsDelete;

            // Resets both values so a later Connect starts out receiving events.
            IgnoreEvents = false;
            _actionId = null;

            _connected = false;
        }

        private void SchematicSystemFullyCreated(object sender, SystemFullyCreatedEventArgs e)
        {
            // Creation of a non-DX system leaves the flag set.
            if (!IgnoreEvents || !DXTemplates.IsDXSystem(e.System))
                return;

            IgnoreEvents = false;
        }

        private void SchematicComponentsDelete(object sender, ComponentsDeleteEventArgs e)
        {
            // here we want to handle only the case where the schematic will be deleting a DX system
            if (!e.IsDeletingSystem)
                return;

            switch (e.ActionState)
            {
                case ActionState.BeforeAction:
                    // is removing DX system: initial condition for updates to be ignored
                    DataContainerReference dcr = e.Containers.FirstOrDefault(t => t.IsParametricDXContainer(e.Context));
                    // Ignoring starts only if some deleted container is a parametric DX container
                    // in the event's context.
                    if (dcr != null)
                    {
                        _actionId = e.ActionId;
                        IgnoreEvents = true;
                    }
                    break;
                case ActionState.AfterRedo:
                case ActionState.AfterUndo:
                    // Undo or redo of any other action leaves the flag unchanged.
                    if (IgnoreEvents && _actionId == e.ActionId)
                        IgnoreEvents = false;
                    break;
            }
        }

        // IEventObserver method
        public void Receive(IEvent eventInformation)
        {
            // While ignoring, every incoming event is dropped unexamined.
            if (IgnoreEvents)
                return;

            StandardDataEvent sde = eventInformation as StandardDataEvent;
            if (sde != null && sde.Name == "EntitiesCreated")
            {
                // One DX system among the created entities is enough to raise the flag.
                if (sde.GetDataEntities().Any(DXTemplates.IsDXSystem))
                    IgnoreEvents = true;
            }
        }
    }
}
