// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Scripting
{
    /// <summary>The host's Python scripting engine: one set of globals for the session.</summary>
    public partial interface IScriptingEngine
    {
        void Execute(string statements);
        void Execute(string statements, object context);
        void ExecuteFile(string path);
        void DefineGlobal(string name, object value);
    }
}
