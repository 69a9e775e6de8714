using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Console.Intellisense.SymbolDescriptors;

namespace Melmedex.ACT.Console.Intellisense
{
    /// <summary>
    /// One resolved link of a primary expression: the atom and the symbols it may stand for
    /// (several for overloads). Its proposals are the members of all those symbols.
    /// </summary>
    internal class MemberExpression
    {
        private readonly Atom _atom;
        private readonly List<SymbolDescriptor> _symbols;

        internal MemberExpression(Atom atom, List<SymbolDescriptor> symbols)
        {
            _atom = atom;
            _symbols = symbols;
        }

        /// <summary>
        /// The symbols this link stands for, e.g. every overload of a method.
        /// </summary>
        public List<SymbolDescriptor> MemberInfo
        {
            get { return _symbols; }
        }

        /// <summary>
        /// Members of every symbol, each prototype once: overloads with the same return type
        /// propose the same members.
        /// </summary>
        public List<SymbolDescriptor> MemberProposals
        {
            get { return Union(_symbols.Select(symbol => symbol.GetProposals())); }
        }

        public List<SymbolDescriptor> GetProposals(string name)
        {
            return Union(_symbols.Select(symbol => symbol.GetProposal(name)));
        }

        public List<SymbolDescriptor> GetIndexedProperties()
        {
            return Union(_symbols.Select(symbol => symbol.GetIndexedProperties().Cast<SymbolDescriptor>()));
        }

        private static List<SymbolDescriptor> Union(IEnumerable<IEnumerable<SymbolDescriptor>> symbolLists)
        {
            var union = new List<SymbolDescriptor>();
            foreach (var symbol in symbolLists.SelectMany(list => list))
            {
                if (!union.Any(known => known.Equals(symbol)))
                {
                    union.Add(symbol);
                }
            }
            return union;
        }

        public override string ToString()
        {
            return _atom.ToString();
        }
    }
}
