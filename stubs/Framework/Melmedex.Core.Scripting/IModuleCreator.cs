// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Microsoft.Scripting.Hosting;

namespace Melmedex.Core.Scripting
{
    /// <summary>A scripting engine that makes modules: scopes of their own, by name.</summary>
    public interface IModuleCreator
    {
        ScriptScope CreateModule(string name);
    }
}
