/*
 * Abstract base for operators whose value is data laid out over a selection of entities. By
 * default the location kind, storage layout and component names come from the FieldDescriptor, and
 * subclasses may override them. Subclasses supply Model and the Location selection.
 */
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;
using System.Collections.Generic;

namespace Melmedex.ACT.FieldEngine.Core
{
    public abstract class Field : OperatorInstance
    {
        public FieldDescriptor Descriptor { get { return Definition as FieldDescriptor; } }

        public abstract Model Model { get; }

        public abstract SelectionSet Location { get; }

        public virtual SelectableEntityType LocationType { get { return Descriptor.LocationType; } }

        public virtual StorageType StorageType { get { return Descriptor.StorageType; } }

        public virtual List<string> Components { get { return Descriptor.Components; } }

        protected Field(FieldDescriptor descriptor, int id, string workflowName)
                     : base(descriptor, id, workflowName)
        {
        }

        /// <summary>
        /// The proxy records this instance's Id and the current repository URI, so the field can be
        /// handed to another repository by reference.
        /// </summary>
        public override OperatorInstance CreateRemoteInstance()
        {
            return new RemoteField(this);
        }
    }
}
