// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Utilities.Collections;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>The version of the object's persisted form.</summary>
        public virtual int Version { get { return 0; } }

        /// <summary>Called after members of the object changed, with their new values.</summary>
        private int? persistedVersion;

        /// <summary>The version the object was saved with; a new object is of the current version.</summary>
        public int PersistedVersion { get { return persistedVersion ?? Version; } set { persistedVersion = value; } }

        /// <summary>Whether the object can be bound as that interface.</summary>
        public virtual bool Implements<TInterface>()
        {
            return this is TInterface;
        }

        protected virtual void ProcessMemberChanges(ReadOnlyDictionary<string, object> propertyChanges) { }
    }
}
