// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;

namespace Melmedex.Core.DataModel
{
    /// <summary>How a changed property changed.</summary>
    public enum PropertyChangeUsages
    {
        Value
    }

    /// <summary>How a changed member path changed.</summary>
    public enum MemberPathChangeUsages
    {
        Value
    }

    /// <summary>An entity's properties were set (DataReference.EntityModified).</summary>
    public partial class EntityModifiedEventArgs : EventArgs
    {
        public EntityModifiedEventArgs(IFullContext context, params string[] properties)
        {
            Context = context;
            Properties = new ReadOnlyCollection<string>(properties);
            PropertyChangeUsages = new ReadOnlyCollection<PropertyChangeUsages>(Array.ConvertAll(properties, p => DataModel.PropertyChangeUsages.Value));
            MemberPaths = new ReadOnlyCollection<string>(properties);
            MemberPathChangeUsages = new ReadOnlyCollection<MemberPathChangeUsages>(Array.ConvertAll(properties, p => DataModel.MemberPathChangeUsages.Value));
        }

        public IFullContext Context { get; private set; }
        public ReadOnlyCollection<string> Properties { get; private set; }
        public ReadOnlyCollection<PropertyChangeUsages> PropertyChangeUsages { get; private set; }
        public ReadOnlyCollection<string> MemberPaths { get; private set; }
        public ReadOnlyCollection<MemberPathChangeUsages> MemberPathChangeUsages { get; private set; }
    }

    /// <summary>Entities were created in a container (DataContainerReference.EntitiesCreated).</summary>
    public partial class EntitiesCreatedEventArgs : EventArgs
    {
        public EntitiesCreatedEventArgs(IFullContext context, DataReferenceSet entities)
        {
            Context = context;
            Entities = entities;
        }

        public IFullContext Context { get; private set; }
        public DataReferenceSet Entities { get; private set; }
    }
}
