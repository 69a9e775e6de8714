using System.Collections.Generic;
using System.Linq;
using IronPython.Compiler;
using Microsoft.Scripting.Hosting;
using Melmedex.ACT.Console.Intellisense.SymbolDescriptors;

namespace Melmedex.ACT.Console.Intellisense
{
    /// <summary>
    /// Completion for the console and the script editor: resolves the statement being typed
    /// against the variables of a script scope. Unpublished members of Melmedex namespaces are
    /// left out unless showUnpublished is set.
    /// </summary>
    public class IntellisenseEngine
    {
        private readonly ScopeVariables _scopeVariables;
        private readonly bool _showUnpublished;

        public IntellisenseEngine(ScriptScope scope, bool showUnpublished)
        {
            _scopeVariables = new ScopeVariables(scope);
            _showUnpublished = showUnpublished;
        }

        /// <summary>
        /// Takes in the variables the scope holds now.
        /// </summary>
        public void UpdateScopeVariables()
        {
            _scopeVariables.UpdateMembers();
        }

        public IntellisenseInfo Info(string expression)
        {
            var analyzer = new SimpleStatementAnalyzer(expression, _scopeVariables.Engine);
            var info = new IntellisenseInfo();

            var atoms = analyzer.GetLastPrimaryExpressionAtoms();
            var proposals = atoms.Any()
                ? new PrimaryExpression(atoms, _scopeVariables).LastMemberProposals
                : _scopeVariables.GetMembers().ToList();
            info.Proposals = Visible(proposals);
            info.Proposals.Sort();

            var calledAtoms = analyzer.GetPrimaryExpressionAtomsBeforeLastUnclosedBracket(out TokenKind bracketType);
            info.Signatures = Visible(new PrimaryExpression(calledAtoms, _scopeVariables).LastMemberInfo);
            info.Bracket = bracketType == TokenKind.LeftParenthesis ? "(" : bracketType == TokenKind.LeftBracket ? "[" : "";

            var assignedAtoms = analyzer.GetAssignedPrimaryExpressionAtomsInCurrentGroupingLevel();
            info.AssignedSymbols = Visible(new PrimaryExpression(assignedAtoms, _scopeVariables).LastMemberInfo);
            return info;
        }

        private List<SymbolDescriptor> Visible(List<SymbolDescriptor> symbols)
        {
            return symbols.Where(symbol => _showUnpublished || symbol.IsVisible).ToList();
        }
    }
}
