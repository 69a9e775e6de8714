// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.Core.DataModel
{
    public partial class DataReference : Entity
    {
        private static readonly Dictionary<DataReference, EventHandler<EntityModifiedEventArgs>> modifiedHandlers = new Dictionary<DataReference, EventHandler<EntityModifiedEventArgs>>();

        /// <summary>Raised after a property of the entity is set. Handlers are kept by entity, so every reference to
        /// the same entity shares them.</summary>
        public event EventHandler<EntityModifiedEventArgs> EntityModified
        {
            add { lock (modifiedHandlers) { EventHandler<EntityModifiedEventArgs> h; modifiedHandlers.TryGetValue(this, out h); modifiedHandlers[this] = h + value; } }
            remove { lock (modifiedHandlers) { EventHandler<EntityModifiedEventArgs> h; if (modifiedHandlers.TryGetValue(this, out h)) modifiedHandlers[this] = h - value; } }
        }

        /// <summary>Tells the entity's EntityModified handlers that a property was set.</summary>
        public static void RaiseEntityModified(DataReference entity, string property)
        {
            EventHandler<EntityModifiedEventArgs> h;
            lock (modifiedHandlers) modifiedHandlers.TryGetValue(entity, out h);
            if (h != null) h(entity, new EntityModifiedEventArgs(CurrentContext.AsCommandContext, property));
        }
    }
}
