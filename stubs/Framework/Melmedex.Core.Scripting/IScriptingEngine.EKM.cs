// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Scripting
{
    public partial interface IScriptingEngine
    {
        void ExecuteFile(string path, object context);
    }
}
