// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Core.Scripting
{
    public partial interface IScriptingEngine
    {
        /// <summary>Lets scripts import the modules of the folder.</summary>
        void AddLibraryDirectory(string directory);
    }

    public static partial class ScriptingEngineFactory
    {
        /// <summary>The engine a debugger may follow; the stand-in has one engine.</summary>
        public static IScriptingEngine GetDebugScriptingEngine() { return GetScriptingEngine(); }

        public static IScriptingEngine GetReleaseScriptingEngine() { return GetScriptingEngine(); }

        private sealed partial class PythonScriptingEngine : IModuleCreator
        {
            public Microsoft.Scripting.Hosting.ScriptScope CreateModule(string name)
            {
                return IronPython.Hosting.Python.CreateModule(python, name);
            }

            public void AddLibraryDirectory(string directory)
            {
                var paths = python.GetSearchPaths().ToList();
                if (!paths.Contains(directory)) paths.Add(directory);
                python.SetSearchPaths(paths);
            }
        }
    }
}
