/*
 * Abstract operator whose value is a set of entities. ReturnType defaults to the descriptor's
 * entity type, and CreateRemoteInstance wraps the set in a RemoteSelectionSet that refers to its
 * Id.
 */
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.Core
{
   public abstract class SelectionSet : OperatorInstance
   { 
        public SelectionSetDescriptor Descriptor { get { return Definition as SelectionSetDescriptor; } }

        public abstract Model Model { get; }

        public virtual SelectableEntityType ReturnType { get { return Descriptor.Type; } }

        protected SelectionSet(SelectionSetDescriptor descriptor, int id, string workflowName)
                     : base(descriptor, id, workflowName)
        {
        }

        public override OperatorInstance CreateRemoteInstance()
        {
            return new RemoteSelectionSet(this);
        }
    }
} 
