using System.Collections.Generic;
using System.Linq;
using IronPython.Compiler;

namespace Melmedex.ACT.Console.Intellisense
{
    /// <summary>
    /// Splits the tokens of a primary expression into atoms: each name at the outer level is one
    /// atom, each bracketed group opened at the outer level is one atom up to its closing token,
    /// and the dots between them are dropped. "a.b(x).c[0]" gives a, b, (x), c, [0].
    /// </summary>
    internal class AtomBuilder
    {
        private readonly List<Atom> _atoms;

        internal AtomBuilder(List<Token> tokens)
        {
            _atoms = new List<Atom>();
            if (!tokens.Any())
            {
                return;
            }

            // An opening token already counts the group it opens, and its closing token is back
            // at the outer level.
            int outerLevel = tokens.Min(token => token.GroupingLevel);
            Atom group = null;
            foreach (var token in tokens)
            {
                if (group != null)
                {
                    group.Tokens.Add(token);
                    if (token.GroupingLevel == outerLevel)
                    {
                        _atoms.Add(group);
                        group = null;
                    }
                    continue;
                }

                switch (token.Kind)
                {
                    case TokenKind.Name:
                        _atoms.Add(new Atom(AtomCategory.Name, token));
                        break;
                    case TokenKind.LeftParenthesis:
                        group = new Atom(AtomCategory.GroupingParenthesis, token);
                        break;
                    case TokenKind.LeftBracket:
                        group = new Atom(AtomCategory.GroupingBrackets, token);
                        break;
                    case TokenKind.LeftBrace:
                        group = new Atom(AtomCategory.GroupingBraces, token);
                        break;
                }
            }
        }

        public List<Atom> Atoms
        {
            get { return _atoms; }
        }
    }
}
