/*
 * Bundles a Python script engine, a module name, an empty action table and a scope created from
 * that engine, all set once at construction.
 */
using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.Core
{
    public class ACTModule
    {
        public ScriptEngine Engine { get; private set; }
        public string ModuleName { get; private set; }

        public ActionTable ButtonActions { get; private set; }

        public ScriptScope Scope { get; private set; }

        public ACTModule(ScriptEngine engine, string name)
        {
            Engine = engine;
            ModuleName = name;
            ButtonActions = new ActionTable();
            // Each instance gets its own new scope, even when several modules share one engine.
            Scope = engine.CreateScope();
        }
    }
}
