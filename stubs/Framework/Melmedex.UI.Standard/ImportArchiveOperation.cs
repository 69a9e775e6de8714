// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Melmedex.Core.Persistence.Commands;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Standard
{
    /// <summary>File / Restore Archive: unpacks the project archive the user picks into the folder he picks, and opens its project.</summary>
    [GuiOperation("Restore Archive...")]
    public partial class ImportArchiveOperation : IGuiOperation
    {
        public void Invoke(GuiOperationContext context)
        {
            string archive = null, folder;
            if (FileDialog.ShowOpenDialog(null, null, "Project Archives (*.wbpz)|*.wbpz", 0, ref archive) != DialogResult.OK) return;
            if (FolderBrowserDialog.ShowFolderBrowserDialog(null, Path.GetDirectoryName(archive), out folder) != DialogResult.OK) return;
            new FastZip().ExtractZip(archive, folder, null);
            string project = Directory.GetFiles(folder, "*.wbpj").FirstOrDefault();
            if (project == null) throw new FileNotFoundException("The archive holds no project file.", archive);
            OpenCommand.InvokeAndWait(context.CommandContext, project);
        }
    }
}
