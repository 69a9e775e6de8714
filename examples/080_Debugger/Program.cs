using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using IronPython.Hosting;
using Melmedex.ACT.Debugger;
using Melmedex.ACT.Interfaces.Common;
using Microsoft.Scripting.Hosting;

/// <summary>
/// Runs a Python script with a breakpoint, as the ACT core runs an extension callback under its
/// debugger panel, prints each stop with the frame's variables, and continues.
/// </summary>
internal static class Program
{
    /// <summary>
    /// The expression runner the ACT core hands to the debugger.
    /// </summary>
    private class Executor : IPythonScriptExecutor
    {
        public Executor(ScriptEngine engine) { Engine = engine; }
        public ScriptEngine Engine { get; }
        public void SaveHistory() { }
        public IExpressionResult Execute(string expression, ScriptScope scope) { throw new NotSupportedException(); }
    }

    private static void Main(string[] args)
    {
        string script = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "080_example.py");
        int line = args.Length > 1 ? int.Parse(args[1]) : 3;
        if (args.Length == 0)
        {
            File.WriteAllText(script, "def double(x):\n    y = x * 2\n    return y\nfor i in range(2):\n    r = double(i)\n");
        }

        ScriptEngine engine = Python.CreateEngine();
        var file = new SourceFile(script);
        var debugger = new DebuggerEngine(new Executor(engine), new List<SourceFile> { file }, new Executor(engine));
        debugger.Attach();
        debugger.BreakpointCollection.ToggleBreakPoint(new Breakpoint(line, file));
        debugger.Paused += (sender, e) =>
        {
            var frame = debugger.CallStack[0];
            Console.WriteLine("stopped in " + frame.CodeName + " at " + file.Name + ":" + frame.Line);
            foreach (var variable in frame.Scope.Locals)
            {
                Console.WriteLine("  " + variable.Key + " = " + variable.Value);
            }
            // The user presses Continue from another thread while the script waits.
            ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(100); debugger.Continue(); });
        };

        debugger.SetTrace();
        engine.CreateScriptSourceFromFile(script).Execute(engine.CreateScope());
        debugger.StopTrace();
        Console.WriteLine("script ended");
    }
}
