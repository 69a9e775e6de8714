// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Holds the migration handlers by name; each name is unique.</summary>
    public partial class MigrationManager
    {
        public MigrationManager() { Handlers = new Dictionary<string, MigrationHandler>(); }

        public Dictionary<string, MigrationHandler> Handlers { get; private set; }

        public void RegisterMigrationHandler(MigrationHandler handler)
        {
            if (Handlers.ContainsKey(handler.Name)) throw new ArgumentException("A migration handler named '" + handler.Name + "' is already registered.");
            Handlers.Add(handler.Name, handler);
        }
    }
}
