/*
 * Lets the user pick an extension package file, then runs the install command on it and waits for
 * that command to finish.
 */
using System.IO;
using Melmedex.ACT.WorkBench.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Workspaces;

namespace Melmedex.ACT.WorkBench.UI
{

    [GuiOperation("Install Extension Package...")]
    [Visibility(AttributeOptions.ToolbarButton)]
    [MenuEntry("Extensions", Priority = 2.2)]
    public class ACTInstallExtensionPackageOperation : IGuiOperation, IGuiOperationContainer
    {
        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            string packagePath;

            FileDialog.ShowOpenDialog(context.Workspace.FrameWindow.Window, "", "Extension Package files (*.extz)|*.extz|All files (*.*)|*.*", FileDialog.Type.File, out packagePath);
            // File.Exists returns false for a null or empty path, so cancelling the dialog, or
            // picking a file that no longer exists, installs nothing.
            if (File.Exists(packagePath))
            {
                InstallExtensionCommand.InvokeAndWait(context.CommandContext, packagePath, false, true, null);
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
        }
    }
}
