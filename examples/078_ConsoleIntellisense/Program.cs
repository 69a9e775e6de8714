using System;
using System.Linq;
using IronPython.Hosting;
using Melmedex.ACT.Console.Intellisense;
using Microsoft.Scripting.Hosting;

/// <summary>
/// Asks for completions as the console editor does while a statement is typed: the scope holds
/// a StringBuilder "sb"; each argument is a statement typed so far.
/// </summary>
internal static class Program
{
    private static void Main(string[] args)
    {
        ScriptEngine engine = Python.CreateEngine();
        ScriptScope scope = engine.CreateScope();
        engine.Execute("import System\nsb = System.Text.StringBuilder()", scope);
        var intellisense = new IntellisenseEngine(scope, false);

        foreach (string statement in args.Length > 0 ? args : new[] { "sb.", "sb.Insert(0, " })
        {
            IntellisenseInfo info = intellisense.Info(statement);
            Console.WriteLine("> " + statement);
            Console.WriteLine("  proposals: " + string.Join(", ", info.Proposals.Select(symbol => symbol.Name).Distinct()));
            foreach (var signature in info.Signatures)
            {
                Console.WriteLine("  " + info.Bracket + " " + signature.GetPrototype(true));
            }
        }
    }
}
