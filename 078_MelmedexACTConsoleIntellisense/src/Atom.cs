using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Console.Intellisense
{
    internal enum AtomCategory
    {
        Name,
        GroupingParenthesis,
        GroupingBrackets,
        GroupingBraces
    }

    /// <summary>
    /// One link of a primary expression: a name, or a whole bracketed group with its tokens
    /// (the call arguments "(x, y)" or the index "[0]").
    /// </summary>
    internal class Atom
    {
        private readonly AtomCategory _category;
        private readonly List<Token> _tokens;

        internal Atom(AtomCategory category, Token firstToken)
        {
            _category = category;
            _tokens = new List<Token> { firstToken };
        }

        public AtomCategory Category
        {
            get { return _category; }
        }

        public List<Token> Tokens
        {
            get { return _tokens; }
        }

        public override string ToString()
        {
            return string.Concat(_tokens.Select(token => token.Value));
        }
    }
}
