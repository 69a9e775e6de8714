// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Scripting
{
    /// <summary>Runs a script file in the session's scripting engine.</summary>
    [Command("RunScript")]
    public partial class RunScriptCommand : ICommand
    {
        [Parameter]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            ScriptingEngineFactory.GetScriptingEngine().ExecuteFile(FilePath, context);
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
    }
}
