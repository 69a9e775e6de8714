/*
 * Reacts to "SourcesChanged" events whose Entity is a data container by updating the internally
 * provided data connection of every model container the add-in reports against that changed
 * container. IsMatch rejects other event names and non-container entities, so the direct cast in
 * Receive can rely on the type.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.ProjectSchematic;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.Commands
{
    public class SourcesChangedEventObserver : ObserverBase
    {
        protected override void Receive(IFullContext context, IEvent eventInfo)
        {
            DataContainerReference cont = (DataContainerReference)eventInfo.GetData("Entity");
            List<DataContainerReference> containers = new List<DataContainerReference>(Addin.GetAllModelContainers(context));
            foreach (DataContainerReference item in containers)
            {
                ModelSourceHelper.UpdateInternallyProvidedDataConnection(context, item, cont);
            }
        }

        protected override bool IsMatch(IFullContext context, IEvent eventInfo)
        {
            if (eventInfo.Name != "SourcesChanged") // only interested in SourceChanged events
            {
                return false;
            }
            // The as cast yields null for an Entity that is missing or of another type, which
            // rejects the event.
            DataContainerReference cont = eventInfo.GetData("Entity") as DataContainerReference;
            if (cont == null)
            {
                return false;
            }
            return true;
        }
    }
}
