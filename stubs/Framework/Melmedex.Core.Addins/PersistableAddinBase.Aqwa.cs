// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Addins
{
    public abstract partial class PersistableAddinBase
    {
        /// <summary>The add-in version the loaded project was saved with; a new project's is the add-in's own.</summary>
        public Version PersistedVersion { get { return persistedVersion ?? Version; } set { persistedVersion = value; } }
        private Version persistedVersion;

        /// <summary>Brings a loaded older project's data up to this add-in's version.</summary>
        public virtual void Migrate(PersistenceContext context, PersistenceScope scope) { }

        /// <summary>The add-in's files kept after a design point is partly updated.</summary>
        public virtual IEnumerable<string> GetFilesToRetainAfterPartialDesignPointUpdate(IQueryContext context, string sourceRootDirectory) { return new string[0]; }

        public virtual IEnumerable<string> GetFilesToRetainAfterPartialDesignPointUpdate(IQueryContext context, string designPointDirectoryName, IEnumerable<DataContainerReference> forContainers) { return new string[0]; }
    }
}
