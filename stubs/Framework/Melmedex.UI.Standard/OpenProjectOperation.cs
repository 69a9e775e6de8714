// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence.Commands;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Standard
{
    /// <summary>File / Open: opens the project file the user picks (ProjectReplaceRequested, then ProjectReplaced).</summary>
    [GuiOperation("Open...")]
    public partial class OpenProjectOperation : IGuiOperation
    {
        public void Invoke(GuiOperationContext context)
        {
            string path = null;
            if (FileDialog.ShowOpenDialog(null, null, "Project Files (*.wbpj)|*.wbpj", 0, ref path) != DialogResult.OK) return;
            // The UI's observers hear from the command that the current project is about to be replaced, then that it was.
            OpenCommand.InvokeAndWait(context.CommandContext, path);
        }
    }
}
