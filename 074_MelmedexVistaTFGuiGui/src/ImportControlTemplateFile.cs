/*
 * Import Template submenu entry that imports a control template (.cont) into the selected VistaTF
 * Setup container. The user picks the file in an open dialog rooted at the data model's template
 * folder. The control template import command is called only for an OK result whose file exists.
 * Enabling and visibility follow the Setup container type through the attributes, so
 * GuiItemCallBack does nothing.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.VistaTF.DataModel;
using System.IO;
using Melmedex.VistaTF.DataModel.Commands;

namespace Melmedex.VistaTF.Gui.Gui
{
    [GuiOperation("Control Template File...", ImageName = "import", AllowNestedOperations = true)]
    [ToggleEnablingContainerType("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup")]
    [ToggleVisibilityContainerType("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup")]
    [ApplicableView(ApplicableViews.ProjectSchematic)]
    [ContextMenuEntry(MenuLocationString = "Import Template", Priority = 1.1f)]
    public class ImportControlTemplateFile : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Two filter pairs, control templates and all files, each written as display text, '|',
        /// pattern.
        /// </summary>
        static readonly string c_FileFilter = "Control Template Files (*.cont)|*.cont|All Files (*)|*";
        
        public void Invoke(GuiOperationContext operationContext)
        {
            var dataContainer = GuiAddin.GetSelectedContainerByEntityType(operationContext.View, 
                operationContext.Project, "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup");

            if (dataContainer == null) return;

            string fileName;
            DialogResult result = FileDialog.ShowOpenDialog(operationContext.Workspace.FrameWindow.Window,
              DataModelAddin.TemplatePath, c_FileFilter, FileDialogOptions.Default, out fileName);

            // Cancelling the dialog or naming a file that is not on disk leaves the container
            // unchanged, with no message.
            if (result == DialogResult.OK && File.Exists(fileName))
            {
                ImportThroughflowControlTemplateInvoker.InvokeAndWait(operationContext.CommandContext, dataContainer, fileName);
            }                        
        }
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            
        }
    }
}
