/*
 * Tokenizes one Python statement with the IronPython tokenizer and pulls from its tail the token
 * runs that form primary expressions for completion: the expression before the last dot, the one
 * before the last unclosed bracket, and the target of the last assignment. Each token keeps the
 * grouping level the tokenizer reported for it. The extraction methods work on copies of the
 * stored tokens and hand the result to AtomBuilder.
 */
using System.Collections.Generic;
using System.Linq;
using IronPython.Compiler;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Hosting.Providers;
using TokenKind = IronPython.Compiler.TokenKind;

namespace Melmedex.ACT.Console.Intellisense
{
    internal class SimpleStatementAnalyzer
    {
        private readonly string _simpleStatement;
        /// <summary>
        /// Grouping level after the final token; zero means every bracket was closed.
        /// </summary>
        private readonly int _lastGroupingLevel;

        private readonly List<Token> _tokens;

        internal SimpleStatementAnalyzer(string simpleStatement, ScriptEngine engine)
        {
            _simpleStatement = simpleStatement;
            _tokens = new List<Token>();
            _lastGroupingLevel = 0;

            var source = engine.CreateScriptSourceFromString(simpleStatement, SourceCodeKind.SingleStatement);
            var sourceUnit = HostingHelpers.GetSourceUnit(source);
            var tokenizer = new Tokenizer(ErrorSink.Null);
            tokenizer.Initialize(sourceUnit);

            IronPython.Compiler.Token token = tokenizer.GetNextToken();
            while (token.Kind != TokenKind.EndOfFile)
            {
                var intelliSenseToken = new Token(token.Value.ToString(), token.Kind, tokenizer.GroupingLevel, tokenizer.TokenSpan);
                _tokens.Add(intelliSenseToken);
                token = tokenizer.GetNextToken();
            }

            _lastGroupingLevel = _tokens.Any() ? _tokens.Last().GroupingLevel : 0;
        }

        public List<Token> Tokens
        {
            get { return _tokens; }
        }

        /// <summary>
        /// Example: for 'x = a.b.c' at level zero, the run after '=' is a . b . c, and cutting at
        /// the last dot leaves a . b, the expression whose members complete 'c'. With no dot at
        /// that level the result is empty.
        /// </summary>
        public List<Atom> GetLastPrimaryExpressionAtoms()
        {
            List<Token> tokens = GetLastLegalTokensInGivenGroupingLevel(_tokens, _lastGroupingLevel);

            bool match(Token token)
            {
                return token.Kind == TokenKind.Dot && token.GroupingLevel == _lastGroupingLevel;
            }

            RemoveTokensAfterMatchingPredicate(tokens, match);

            var atomBuilder = new AtomBuilder(tokens);
            return atomBuilder.Atoms;
        }

        /// <summary>
        /// Returns the atoms of the expression directly before the last open bracket and puts that
        /// bracket's kind in bracketType. bracketType stays Error when brackets are balanced or
        /// when nothing precedes the bracket.
        /// </summary>
        public List<Atom> GetPrimaryExpressionAtomsBeforeLastUnclosedBracket(out TokenKind bracketType)
        {
            var tokens = new List<Token>(_tokens);
            bracketType = TokenKind.Error;
            if (HasUnbalancedGroupingPunctuation)
            {
                System.Predicate<Token> match = token => token.GroupingLevel < _lastGroupingLevel;
                // The token right after the last token below the current level is taken as the
                // bracket. When no token lies below that level, the index is zero and the result
                // is empty.
                int lastBracketIndex = tokens.FindLastIndex(match) + 1;
                if (lastBracketIndex == 0)
                {
                    tokens.Clear();
                }
                else
                {
                    bracketType = tokens[lastBracketIndex].Kind;
                    tokens.RemoveRange(lastBracketIndex, tokens.Count - lastBracketIndex);
                    // The expression before the bracket sits one level lower, so its legal tokens
                    // are judged at that level.
                    tokens = GetLastLegalTokensInGivenGroupingLevel(tokens, _lastGroupingLevel - 1);
                }
            }
            else
            {
                tokens.Clear();
            }

            var atomBuilder = new AtomBuilder(tokens);
            return atomBuilder.Atoms;
        }

        /// <summary>
        /// Example: for 'x.y = a.', the last '=' at the current level and everything after it are
        /// removed, leaving x . y as the assignment target. With no '=' the result is empty.
        /// </summary>
        public List<Atom> GetAssignedPrimaryExpressionAtomsInCurrentGroupingLevel()
        {
            var tokens = new List<Token>(_tokens);

            bool match(Token token)
            {
                return token.Kind == TokenKind.Assign && token.GroupingLevel == _lastGroupingLevel;
            }

            RemoveTokensAfterMatchingPredicate(tokens, match);

            tokens = GetLastLegalTokensInGivenGroupingLevel(tokens, _lastGroupingLevel);

            var atomBuilder = new AtomBuilder(tokens);
            return atomBuilder.Atoms;
        }

        public bool HasUnbalancedGroupingPunctuation
        {
            get
            {
                if (_lastGroupingLevel == 0)
                {
                    return false;
                }
                else return true;
            }
        }

        /// <summary>
        /// Keeps the trailing run after the last token that cannot belong to a primary expression.
        /// Tokens nested deeper than groupingLevel always count, so call arguments and index
        /// contents stay inside the run.
        /// </summary>
        private List<Token> GetLastLegalTokensInGivenGroupingLevel(List<Token> tokens, int groupingLevel)
        {
            var extractedTokenList = new List<Token>(tokens);

            bool match(Token token)
            {
                return !IsValidTokenForPrimaryExpression(token, groupingLevel);
            }

            int ind = extractedTokenList.FindLastIndex(match);
            if (ind != -1)
            {
                extractedTokenList.RemoveRange(0, ind + 1);
            }

            return extractedTokenList;
        }

        /// <summary>
        /// The last matching token is removed as well, not only the tokens after it; when nothing
        /// matches, the whole list is cleared.
        /// </summary>
        private void RemoveTokensAfterMatchingPredicate(List<Token> tokens, System.Predicate<Token> match)
        {
            int ind = tokens.FindLastIndex(match);
            if (ind == -1)
            {
                tokens.Clear();
            }
            else
            {
                tokens.RemoveRange(ind, tokens.Count - ind);
            }
        }

        /// <summary>
        /// At or below the level, only names, dots and closing brackets continue an expression;
        /// operators, literals, commas and opening brackets end it.
        /// </summary>
        private bool IsValidTokenForPrimaryExpression(Token token, int groupingLevel)
        {
            if (token.GroupingLevel > groupingLevel)
            {
                return true;
            }
            else
            {
                switch (token.Kind)
                {
                    case TokenKind.RightBrace:
                    case TokenKind.Dot:
                    case TokenKind.RightBracket:
                    case TokenKind.RightParenthesis:
                    case TokenKind.Name:
                        return true;

                    default:
                        return false;
                }
            }
        }
    }

    /// <summary>
    /// Immutable record of one tokenizer token: its text, kind, grouping level and source span.
    /// </summary>
    internal class Token
    {
        private readonly string _value;
        private readonly TokenKind _kind;
        private readonly int _groupingLevel;
        private readonly IndexSpan _span;

        internal Token(string value, TokenKind kind, int groupingLevel, IndexSpan span)
        {
            _value = value;
            _kind = kind;
            _groupingLevel = groupingLevel;
            _span = span;
        }

        public string Value
        {
            get { return _value; }
        }

        public TokenKind Kind
        {
            get { return _kind; }
        }

        public int GroupingLevel
        {
            get { return _groupingLevel; }
        }

        public IndexSpan Span
        {
            get { return _span; }
        }

        public override string ToString()
        {
            return _value;
        }
    }
}
