// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Scripting;

namespace Melmedex.Core.Commands.Standard
{
    /// <summary>Runs a journal script file in the host's scripting engine.</summary>
    [Command("RunScript", Namespace = "Project")]
    public partial class RunScriptCommand : ICommand
    {
        [Parameter]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            ScriptingEngineFactory.GetScriptingEngine().ExecuteFile(FilePath);
        }

        public static void InvokeAndWait(IProtectedContext context, string FilePath)
        {
            context.InvokeAsync(new RunScriptCommand { FilePath = FilePath }).Wait();
        }
    }
}
