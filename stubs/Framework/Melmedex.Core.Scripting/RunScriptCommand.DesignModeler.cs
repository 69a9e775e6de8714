// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Scripting
{
    public partial class RunScriptCommand
    {
        public static void InvokeAndWait(IProtectedContext context, string FilePath)
        {
            new RunScriptCommand { FilePath = FilePath }.InvokeAndWait(context);
        }
    }
}
