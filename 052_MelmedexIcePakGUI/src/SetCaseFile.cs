using Melmedex.IcePak.Commands;
using Melmedex.IcePak.Core;
using Melmedex.IceUtils;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Locale;

namespace Melmedex.IcePak.GUI
{
    [Visibility(AttributeOptions.VisibleInBaseCells)]
    [GuiOperation("Set Case File...",
          ImageName = "Icepak",
          AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 4.1f, IsDefault = false)]
    public class SetCaseFile : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// Invokes this operation on the specified data contexts.
        /// </summary>
        /// <param name="context">The data contexts.</param>
        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            string fileName = string.Empty;
            int filterIndex = 0;

            // Only Icepak case files (*.cfd.cas) are offered.
            string openFileFilter = Message.Format("Icepak Case Files(*.cfd.cas)|*.cfd.cas;");

            // Works on the solution container, unlike the other operations, which use the setup
            // container.
            DataContainerReference system = GUIFilters.GetAddinDataContainer(context.View, Melmedex.IcePak.Core.Addin.ContainerInfo.SolutionContainerType);
            // The dialog opens in the Icepak project folder inside the system's working directory.
            string selectedDir = System.IO.Path.Combine(Melmedex.IceUtils.Utilities.GetSystemWorkingDirectory(context.CommandContext, system, Melmedex.IcePak.Core.Addin.ContainerInfo.SystemName), Melmedex.IcePak.Core.Addin.IcepakProjectName);

            // start the showing in "Solver" Directory
            DialogResult result = FileDialog.ShowOpenDialog(context.Workspace.FrameWindow.Window, selectedDir, openFileFilter, filterIndex, ref fileName);

            // Cancel leaves the project untouched.
            if (result == DialogResult.Cancel)
                return;

            if (!string.IsNullOrEmpty(fileName))
            {
                // tools will rely on conventions of <ProjectName>.cfd.cas, instead of loding the .cas.h5 directly.
                string path = fileName.Substring(0, fileName.Length - 8);
                // The check skips a name made of the extension alone, which would leave an empty
                // base path.
                if (path.Length > 0)
                {
                    ImportCommand.InvokeAndWait(context.CommandContext, system, path);
                }
            }
        }

        /// <summary>
        /// Called when the GUI item is about to be displayed.
        /// </summary>
        /// <param name="guiContext">The GUI information context.</param>
        void IGuiOperationContainer.GuiItemCallBack(GuiInformationContext guiContext)
        {
            guiContext.Visible = GUIFilters.IsCellSelected(guiContext.View, Melmedex.IcePak.Core.Addin.ContainerInfo.SolutionContainerType);
        }

        #endregion
    }

}
