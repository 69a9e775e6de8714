/*
 * Resolves a dotted expression, already split into atoms, into a chain of member expressions whose
 * symbols are looked up step by step. The first atom is looked up among the scope's variables by
 * name, and each later atom is looked up against the last member expression built so far, so the
 * chain grows left to right and every lookup depends on the one before it. A generic member
 * followed by a bracket atom takes that atom as its type arguments. The last member expression
 * supplies the completion proposals and member details.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Console.Intellisense.SymbolDescriptors;

namespace Melmedex.ACT.Console.Intellisense
{
    internal class PrimaryExpression
    {
        private readonly ScopeVariables _scopeVariables;
        /// <summary>
        /// Resolved chain in source order. FindMatchingSymbolDescriptors reads its last entry, so
        /// entries must be added as atoms are consumed.
        /// </summary>
        private readonly List<MemberExpression> _memberExpressions;

        private readonly List<Atom> _atoms;

        internal PrimaryExpression(List<Atom> expressionAtoms, ScopeVariables scopeVariables)
        {
            _scopeVariables = scopeVariables;
            _memberExpressions = new List<MemberExpression>();
            _atoms = new List<Atom>(expressionAtoms);

            // A queue lets the generic branch also consume the bracket atom after a name, so that
            // atom is not resolved as a separate member.
            var atoms = new Queue<Atom>(expressionAtoms);
            while (atoms.Any())
            {
                var atom = atoms.Dequeue();
                if (atom.Category == AtomCategory.GroupingParenthesis)
                {
                    continue;
                }

                var symbols = FindMatchingSymbolDescriptors(atom);
                // Taken when no symbol is generic, which includes the case where nothing matched
                // at all: an empty match list still yields a member expression.
                if (!symbols.Exists(symbol => symbol.ContainsGenericParameters))
                {
                    var memberExpression = new MemberExpression(atom, symbols);
                    _memberExpressions.Add(memberExpression);
                }
                else
                {
                    if (atoms.Any())
                    {
                        Atom nextAtom = atoms.Peek();
                        if (nextAtom.Category == AtomCategory.GroupingBrackets)
                        {
                            atoms.Dequeue();
                            var genericParameters = symbols.Where(symbol => symbol.ContainsGenericParameters).ToList();
                            var genericMemberExpression = new GenericMemberExpression(atom, nextAtom, genericParameters, scopeVariables);
                            _memberExpressions.Add(genericMemberExpression);
                            continue;
                        }
                    }

                    // With only generic candidates and no type-argument brackets after them,
                    // resolution stops here and the remaining atoms are left out of the chain.
                    if (!symbols.Exists(symbol => !symbol.ContainsGenericParameters))
                    {
                        break;
                    }
                    var nonGenericSymbols = symbols.Where(symbol => !symbol.ContainsGenericParameters).ToList();
                    var nonGenericMemberExpression = new MemberExpression(atom, nonGenericSymbols);
                    _memberExpressions.Add(nonGenericMemberExpression);
                }
            }
        }

        public override string ToString()
        {
            return string.Join(".", _memberExpressions);
        }

        public List<MemberExpression> MemberExpressions
        {
            get { return _memberExpressions; }
        }

        /// <summary>
        /// The proposals are copied into a new list, so callers may change it; the list is empty
        /// when no atom was resolved.
        /// </summary>
        public List<SymbolDescriptor> LastMemberProposals
        {
            get
            {
                var proposals = new List<SymbolDescriptor>();
                if (_memberExpressions.Any())
                {
                    proposals.AddRange(_memberExpressions.Last().MemberProposals);
                }
                return proposals;
            }
        }

        public List<SymbolDescriptor> LastMemberInfo
        {
            get
            {
                var proposals = new List<SymbolDescriptor>();
                if (_memberExpressions.Any())
                {
                    proposals.AddRange(_memberExpressions.Last().MemberInfo);
                }
                return proposals;
            }
        }

        /// <summary>
        /// A bracket atom after a member resolves to that member's indexed properties rather than
        /// to a member named after the bracket text.
        /// </summary>
        private List<SymbolDescriptor> FindMatchingSymbolDescriptors(Atom atom)
        {
            var symbols = new List<SymbolDescriptor>();
            string name = atom.ToString();
            if (!_memberExpressions.Any())
            {
                symbols.AddRange(_scopeVariables.GetMember(name));
            }
            else
            {
                var previousExpression = _memberExpressions.Last();
                if (atom.Category == AtomCategory.GroupingBrackets)
                {
                    symbols.AddRange(previousExpression.GetIndexedProperties());
                }
                else
                {
                    symbols.AddRange(previousExpression.GetProposals(name));
                }
            }

            return symbols;
        }
    }
}
