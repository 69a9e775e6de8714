using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.AUTODYN.DataModel
{
    /// <summary>
    /// Run once when the add-in loads: keeps a callback context for the add-in's later work
    /// (Addin.CommandContext). Each run replaces the context stored before.
    /// </summary>
    [Command("InitializeAddin", Namespace = "Autodyn", Exposure = ExposureLevel.Internal)]
    public class InitialiseAddinCommand : ICommand
    {
        public void Execute(IFullContext context)
        {
            Addin.CommandContext = context.CreateCallbackContext();
        }

        public static void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(new InitialiseAddinCommand()).Wait();
        }
    }
}
