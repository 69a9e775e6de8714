/*
 * Checks the console's IntellisenseEngine against live IronPython scopes. Scope runs a script in a
 * new engine after importing clr, System.Core and System. Each test then asks Info about a line
 * typed so far and reads Proposals, Bracket, Signatures or AssignedSymbols from the result,
 * compared by name through Names or by Type. P078Gauge and P078Scale lie outside any namespace.
 * Probe has one property with [Published] and one without it.
 */
using System.Collections.Generic;
using System.Linq;
using IronPython.Hosting;
using Melmedex.ACT.Console.Intellisense;
using Melmedex.ACT.Console.Intellisense.SymbolDescriptors;
using Melmedex.Utilities.Sdk;
using Microsoft.Scripting.Hosting;
using Xunit;

/// <summary>
/// A user's type declared outside any namespace (its Namespace is null), and its enum.
/// </summary>
public class P078Gauge
{
    public double Reading { get; set; }

    public void Reset() { }
}

public enum P078Scale { Low, High }

namespace Melmedex.Tests.P078
{
    /// <summary>
    /// An API object of a Melmedex namespace: only its published members are offered.
    /// </summary>
    public class Probe
    {
        /// <summary>
        /// Only this property carries [Published], so only it is offered when unpublished members
        /// are hidden.
        /// </summary>
        [Published]
        public int Shown { get; set; }

        public int Hidden { get; set; }
    }

    public class IntellisenseTests
    {
        private static ScriptScope Scope(string script)
        {
            ScriptEngine engine = Python.CreateEngine();
            ScriptScope scope = engine.CreateScope();
            // System.Core is referenced so that System.Linq.Enumerable resolves. System is
            // imported so that scripts can name types through it.
            engine.Execute("import clr\nclr.AddReference('System.Core')\nimport System\n" + script, scope);
            return scope;
        }

        private static List<string> Names(IEnumerable<SymbolDescriptor> symbols)
        {
            return symbols.Select(symbol => symbol.Name).ToList();
        }

        [Fact]
        public void ProposesTheMembersOfTheExpressionBeforeTheDot()
        {
            // The false argument hides unpublished members, as the last test shows.
            var engine = new IntellisenseEngine(Scope("sb = System.Text.StringBuilder()"), false);

            IntellisenseInfo info = engine.Info("x = sb.");

            Assert.Contains("Append", Names(info.Proposals));
            Assert.Contains("Length", Names(info.Proposals));
            // Single also checks that the member appears once and is not listed twice.
            Assert.Single(info.Proposals, symbol => symbol.Name == "Length");
        }

        [Fact]
        public void WithoutADotProposesTheScopeVariablesTheEngineWasLastUpdatedWith()
        {
            ScriptScope scope = Scope("a = 1");
            var engine = new IntellisenseEngine(scope, false);
            // b is added after construction, so the engine does not see it until
            // UpdateScopeVariables takes a new snapshot of the scope.
            scope.SetVariable("b", 2);

            Assert.DoesNotContain("b", Names(engine.Info("").Proposals));
            engine.UpdateScopeVariables();
            Assert.Contains("b", Names(engine.Info("").Proposals));
            // a = 1 is held in the scope as an Int32.
            Assert.Equal(typeof(int), engine.Info("").Proposals.Single(symbol => symbol.Name == "a").Type);
        }

        [Fact]
        public void FollowsCallsIndexesAndGenericArgumentsAlongTheChain()
        {
            var engine = new IntellisenseEngine(Scope(
                "d = System.Collections.Generic.Dictionary[str, System.Text.StringBuilder]()"), false);

            // The indexer of d gives a StringBuilder, whose ToString() gives a string.
            Assert.Contains("Capacity", Names(engine.Info("d['k'].").Proposals));
            Assert.Contains("ToUpper", Names(engine.Info("d['k'].ToString().").Proposals));
            // Empty[Int32] closes the generic method, so its result is an enumerable of Int32.
            var empty = engine.Info("System.Linq.Enumerable.Empty[System.Int32]().").Proposals;
            // For the closed Empty[Int32], GetEnumerator returns IEnumerator<int>, not an open
            // IEnumerator<T>.
            Assert.Contains(typeof(IEnumerator<int>), empty.Where(symbol => symbol.Name == "GetEnumerator").Select(symbol => symbol.Type));
        }

        [Fact]
        public void DescribesTheCallWhoseBracketIsOpenAndTheAssignedMember()
        {
            var engine = new IntellisenseEngine(Scope("sb = System.Text.StringBuilder()"), false);

            // The text stops inside an open bracket after the first argument. Bracket is then "("
            // and Signatures lists Insert's overloads, which GetPrototype(true) formats as return
            // type, name and typed parameters.
            IntellisenseInfo call = engine.Info("sb.Insert(0, ");
            IntellisenseInfo assignment = engine.Info("sb.Length = ");

            Assert.Equal("(", call.Bracket);
            Assert.NotEmpty(call.Signatures);
            Assert.All(call.Signatures, symbol => Assert.Equal("Insert", symbol.Name));
            Assert.Contains("StringBuilder Insert(Int32 index, String value)", call.Signatures.Select(symbol => symbol.GetPrototype(true)));
            // An assignment has no open bracket, so Bracket is empty and AssignedSymbols holds
            // Length's int property.
            Assert.Equal("", assignment.Bracket);
            Assert.Equal(typeof(int), ((PropertyDescriptor)assignment.AssignedSymbols.Single()).Type);
        }

        [Fact]
        public void ProposesTypesDeclaredOutsideAnyNamespaceAndTheirMembers()
        {
            ScriptScope scope = Scope("");
            scope.SetVariable("gauge", new P078Gauge());
            // The enum goes in as its Python type, and the engine must still report
            // typeof(P078Scale) for it although its Namespace is null.
            scope.SetVariable("Scale", IronPython.Runtime.Types.DynamicHelpers.GetPythonTypeFromType(typeof(P078Scale)));
            var engine = new IntellisenseEngine(scope, false);

            Assert.Contains(typeof(P078Scale), engine.Info("").Proposals.Select(symbol => symbol.Type));
            Assert.Contains("Reading", Names(engine.Info("gauge.").Proposals));
            Assert.Contains("Reset", Names(engine.Info("gauge.").Proposals));
        }

        [Fact]
        public void HidesUnpublishedMelmedexMembersUnlessAskedTo()
        {
            ScriptScope scope = Scope("");
            scope.SetVariable("probe", new Probe());

            // The same scope is given to two engines, and only the flag passed to them differs.
            var published = Names(new IntellisenseEngine(scope, false).Info("probe.").Proposals);
            var all = Names(new IntellisenseEngine(scope, true).Info("probe.").Proposals);

            Assert.Contains("Shown", published);
            Assert.DoesNotContain("Hidden", published);
            Assert.Contains("Hidden", all);
        }
    }
}
