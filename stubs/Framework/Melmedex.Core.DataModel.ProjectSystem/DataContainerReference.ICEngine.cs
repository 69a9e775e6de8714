// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerReference
    {
        private static readonly Dictionary<DataContainerReference, EventHandler<EntitiesCreatedEventArgs>> createdHandlers = new Dictionary<DataContainerReference, EventHandler<EntitiesCreatedEventArgs>>();

        /// <summary>Raised after entities are created in the container; handlers are kept by container.</summary>
        public event EventHandler<EntitiesCreatedEventArgs> EntitiesCreated
        {
            add { lock (createdHandlers) { EventHandler<EntitiesCreatedEventArgs> h; createdHandlers.TryGetValue(this, out h); createdHandlers[this] = h + value; } }
            remove { lock (createdHandlers) { EventHandler<EntitiesCreatedEventArgs> h; if (createdHandlers.TryGetValue(this, out h)) createdHandlers[this] = h - value; } }
        }

        /// <summary>Tells the container's EntitiesCreated handlers which entities were created.</summary>
        public static void RaiseEntitiesCreated(IFullContext context, DataContainerReference container, DataReferenceSet entities)
        {
            EventHandler<EntitiesCreatedEventArgs> h;
            lock (createdHandlers) createdHandlers.TryGetValue(container, out h);
            if (h != null) h(container, new EntitiesCreatedEventArgs(context, entities));
        }
    }
}
