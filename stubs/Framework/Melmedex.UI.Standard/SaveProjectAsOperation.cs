// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence.Commands;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Standard
{
    /// <summary>File / Save As: asks for a project file, then saves the project there.</summary>
    [GuiOperation("SaveAs")]
    public partial class SaveProjectAsOperation : IGuiOperation
    {
        public void Invoke(GuiOperationContext context)
        {
            string path = null;
            if (FileDialog.ShowOpenDialog(null, null, "Project Files (*.wbpj)|*.wbpj", 0, ref path) != DialogResult.OK) return;
            try
            {
                UIManager.Instance.EventManager.PublishAndWait(new ProjectRelatedEvent("ProjectSaveAsRequested"));
            }
            catch (Melmedex.Core.Commands.ApplicationInterruptException)
            {
                return; // an observer of the UI stopped the save
            }
            SaveCommand.InvokeAndWait(context.CommandContext, path, true);
        }
    }
}
