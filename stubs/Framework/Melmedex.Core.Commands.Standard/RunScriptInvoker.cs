// Stand-in of the host framework (see README): the invoker of the host's RunScript command (stubs/Framework
// Melmedex.Core.Scripting.RunScriptCommand), as 018's script observer names it.
namespace Melmedex.Core.Commands.Standard
{
    public static class RunScriptInvoker
    {
        public static string Name = "RunScript";
    }
}
