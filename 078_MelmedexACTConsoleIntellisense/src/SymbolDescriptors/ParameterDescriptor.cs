/*
 * Describes a method or indexer parameter by its name and declared type; it is always visible and
 * proposes no members.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
    public class ParameterDescriptor : SymbolDescriptor
    {
        public ParameterDescriptor(ParameterInfo parameterInfo)
            : base(parameterInfo.Name, parameterInfo.ParameterType)
        {}

        public override SymbolCategory Category
        {
            get { return SymbolCategory.Parameter; }
        }

        public override bool IsVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Left empty so a parameter yields no member proposals.
        /// </summary>
        protected override void PopulateMemberProposals(List<SymbolDescriptor> proposals)
        {
        }
    }
}
