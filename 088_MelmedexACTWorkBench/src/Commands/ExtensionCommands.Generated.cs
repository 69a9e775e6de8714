/*
 * Static helpers that build an extension command from their arguments and hand it to a command
 * context.
 */
using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBench.Commands
{
    // The invocation helpers of the extension commands, written the way the generated ones of
    // the other commands are.

    public partial class UnloadExtensionCommand : ICommand
    {
        public static void InvokeAndWait(IProtectedContext context, string Id, string Version, string Format)
        {
            // Wait blocks the caller, so the command has finished when this returns.
            context.InvokeAsync(new UnloadExtensionCommand { Id = Id, Version = Version, Format = Format }).Wait();
        }
    }

    public partial class UninstallExtensionCommand : ICommand
    {
        public static void InvokeAndWait(IProtectedContext context, string Id, string Version, string Format, bool ForceUninstall)
        {
            context.InvokeAsync(new UninstallExtensionCommand { Id = Id, Version = Version, Format = Format, ForceUninstall = ForceUninstall }).Wait();
        }
    }

    public partial class BuildBinaryExtensionCommand
    {
        public static CommandAsyncResult InvokeAsync(string Id, string Version, string OutputFolder, int SecurityOption)
        {
            // Takes the context from CurrentContext rather than from a parameter, and returns
            // without waiting; the caller waits on the result if needed.
            return CurrentContext.AsCommandContext.InvokeAsync(new BuildBinaryExtensionCommand { Id = Id, Version = Version, OutputFolder = OutputFolder, SecurityOption = SecurityOption });
        }
    }

    public partial class StopCurrentWizardOnExitCommand
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            // Also returns at once; the result tells when the command is done.
            return context.InvokeAsync(new StopCurrentWizardOnExitCommand());
        }
    }
}
