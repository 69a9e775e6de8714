/*
 * Base for descriptors of object instances. Its member proposals are the public instance members
 * of the descriptor's Type, gathered by the shared reflection walk in SymbolDescriptor.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
    public abstract class InstanceDescriptor : SymbolDescriptor
    {
        protected InstanceDescriptor(string name, System.Type type) : base(name, type) { }

        protected override void PopulateMemberProposals(List<SymbolDescriptor> proposals)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy;
            PopulateMemberProposalsOnType(Type, flags, proposals);
        }
    }
}
