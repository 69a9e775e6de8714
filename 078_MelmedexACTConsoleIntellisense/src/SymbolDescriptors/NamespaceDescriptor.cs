/*
 * Exposes a scripting namespace tracker as a symbol whose member proposals are its child
 * namespaces and types. This lets completion walk a dotted namespace path one level at a time.
 */
using System.Collections.Generic;
using Microsoft.Scripting.Actions;

namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
    public class NamespaceDescriptor : SymbolDescriptor
    {
        private readonly NamespaceTracker _namespaceTracker;

        /// <summary>
        /// The symbol's type is the tracker's own runtime type, not a user type.
        /// </summary>
        public NamespaceDescriptor(string name, NamespaceTracker namespaceTracker)
            : base(name, namespaceTracker.GetType())
        {
            _namespaceTracker = namespaceTracker;     
        }

        public override SymbolCategory Category
        {
            get { return SymbolCategory.Namespace; }
        }

        public override bool IsVisible
        {
            get { return true; }
        }

        protected override void PopulateMemberProposals(List<SymbolDescriptor> proposals)
        {
            // Child namespaces are named by their dictionary key, nested types are described from
            // their Type, and any other entry is skipped.
            foreach (KeyValuePair<string, object> tracker in _namespaceTracker)
            {
                NamespaceTracker nameSpace = tracker.Value as NamespaceTracker;

                if (nameSpace != null)
                {
                    proposals.Add(new NamespaceDescriptor(tracker.Key, nameSpace));
                }
                else
                {
                    NestedTypeTracker typeTracker = tracker.Value as NestedTypeTracker;
                    if (typeTracker != null)
                    {
                        proposals.Add(new TypeDescriptor(typeTracker.Type));
                    }
                }
            }
        }
    }
}
