// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Addins
{
    /// <summary>An add-in that owns container types: it creates them and says how they are saved.</summary>
    public abstract partial class PersistableAddinBase : AddinBase
    {
        public virtual IDataContainer CreateContainer(string typeToCreate) { throw new NotSupportedException(typeToCreate); }
        public virtual PersistenceScope GetContainerPersistenceScope(string containerType) { return PersistenceScope.Project; }
        public virtual void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context) { }
        public virtual void Clear(PersistenceContext context, PersistenceScope scope) { }
        public virtual void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope) { }
        public virtual void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope) { }
        public virtual IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext context, string sourceRootDirectory) { return new string[0]; }
        public virtual IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext context, FileCategory fileKind, string sourceRootDirectory) { return new string[0]; }
    }
}
