// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Scripting;

namespace Melmedex.PythonScriptingEngine
{
    /// <summary>The host's Python engine as a class of its own: it runs in the session's engine (same globals).</summary>
    public partial class PythonScriptingEngine : IScriptingEngine
    {
        private readonly IScriptingEngine session = ScriptingEngineFactory.GetScriptingEngine();

        public void Execute(string statements) { session.Execute(statements); }
        public void Execute(string statements, object context) { session.Execute(statements, context); }
        public void ExecuteFile(string path) { session.ExecuteFile(path); }
        public void ExecuteFile(string path, object context) { session.ExecuteFile(path, context); }
        public void DefineGlobal(string name, object value) { session.DefineGlobal(name, value); }
    }
}
