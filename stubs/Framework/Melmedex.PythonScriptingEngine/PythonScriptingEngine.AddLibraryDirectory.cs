// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.PythonScriptingEngine
{
    public partial class PythonScriptingEngine
    {
        public void AddLibraryDirectory(string directory) { session.AddLibraryDirectory(directory); }
    }
}
