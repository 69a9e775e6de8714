// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;

namespace Melmedex.Core.Scripting
{
    /// <summary>Gives the session's scripting engine: IronPython, with one scope of globals kept across calls.</summary>
    public static partial class ScriptingEngineFactory
    {
        private static IScriptingEngine engine;

        public static IScriptingEngine GetScriptingEngine()
        {
            lock (typeof(ScriptingEngineFactory)) return engine ?? (engine = new PythonScriptingEngine());
        }

        private sealed partial class PythonScriptingEngine : IScriptingEngine
        {
            private readonly ScriptEngine python = Python.CreateEngine();
            private readonly ScriptScope globals;

            /// <summary>The globals are the engine's __main__ module, which the scopes of the add-ins import from.</summary>
            public PythonScriptingEngine() { globals = Python.CreateModule(python, "__main__"); }

            public void Execute(string statements) { python.Execute(statements, globals); }

            /// <summary>Runs the statements with the command context defined as "context".</summary>
            public void Execute(string statements, object context)
            {
                globals.SetVariable("context", context);
                python.Execute(statements, globals);
            }

            public void ExecuteFile(string path) { python.ExecuteFile(path, globals); }

            /// <summary>Runs the file with the command context defined as "context".</summary>
            public void ExecuteFile(string path, object context)
            {
                globals.SetVariable("context", context);
                python.ExecuteFile(path, globals);
            }

            public void DefineGlobal(string name, object value) { globals.SetVariable(name, value); }
        }
    }
}
