using System;
using System.Collections.Generic;
using System.Linq;
using IronPython.Compiler;
using Melmedex.ACT.Console.Intellisense.SymbolDescriptors;

namespace Melmedex.ACT.Console.Intellisense
{
    /// <summary>
    /// A generic type or method followed by its type arguments in brackets, e.g.
    /// "System.Collections.Generic.List[System.Int32]". Each argument is resolved as a primary
    /// expression against the scope variables; the link stands for the generic symbols closed
    /// over those arguments, and for nothing when an argument is not a known type.
    /// </summary>
    internal class GenericMemberExpression : MemberExpression
    {
        internal GenericMemberExpression(Atom atom, Atom bracketAtom, List<SymbolDescriptor> genericSymbols, ScopeVariables scopeVariables)
            : base(atom, Construct(genericSymbols, ResolveTypeArguments(bracketAtom, scopeVariables)))
        {
        }

        private static List<Type> ResolveTypeArguments(Atom bracketAtom, ScopeVariables scopeVariables)
        {
            var arguments = new List<Type>();
            // The inner tokens lie between the brackets, one level deeper than the brackets' atom.
            var innerTokens = bracketAtom.Tokens.Skip(1).Take(bracketAtom.Tokens.Count - 2).ToList();
            int argumentLevel = bracketAtom.Tokens[0].GroupingLevel;
            var argumentTokens = new List<Token>();
            foreach (var token in innerTokens.Concat(new Token[] { null }))
            {
                if (token != null && !(token.Kind == TokenKind.Comma && token.GroupingLevel == argumentLevel))
                {
                    argumentTokens.Add(token);
                    continue;
                }

                var atoms = new AtomBuilder(argumentTokens).Atoms;
                var type = new PrimaryExpression(atoms, scopeVariables).LastMemberInfo.OfType<TypeDescriptor>().FirstOrDefault();
                if (type == null)
                {
                    return null;
                }
                arguments.Add(type.Type);
                argumentTokens = new List<Token>();
            }
            return arguments;
        }

        private static List<SymbolDescriptor> Construct(List<SymbolDescriptor> genericSymbols, List<Type> arguments)
        {
            var symbols = new List<SymbolDescriptor>();
            if (arguments == null)
            {
                return symbols;
            }
            foreach (var symbol in genericSymbols)
            {
                try
                {
                    if (symbol is TypeDescriptor typeDescriptor && typeDescriptor.Type.GetGenericArguments().Length == arguments.Count)
                    {
                        symbols.Add(new TypeDescriptor(typeDescriptor.Type, arguments));
                    }
                    else if (symbol is MethodDescriptor methodDescriptor && methodDescriptor.GenericParameters.Count == arguments.Count)
                    {
                        symbols.Add(new MethodDescriptor(methodDescriptor, arguments));
                    }
                }
                catch (ArgumentException)
                {
                    // The arguments break the symbol's constraints: this candidate is not meant.
                }
            }
            return symbols;
        }
    }
}
