/*
 * Adds a "Delete File" context-menu operation to schematic views. The entry is shown only when an
 * input file or a reference file is selected. Invoking it runs the delete-file command on the
 * view's selected reference in the command context.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.MELMEDEX.GUI
{
    /// <summary>
    /// Defines the _Delete File_.
    /// </summary>
    [GuiOperation("Delete File", ImageName = "delete")]
    [Validation(10003)]
    [Visibility(AttributeOptions.InAnySchematicView | AttributeOptions.TargetRequired)]
    [ContextMenuEntry(Priority = 1.005F, IsDefault = false)]
    public class DeleteFile : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerReference = GUIFilters.GetMELMEDEXDataContainer(context.View);
            if (context.Project.GetContainerType(containerReference) != "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup")
            {
                var sysRef = Melmedex.MELMEDEX.Core.Addin.GetSystemReferenceFromMelmedexContainerReference(containerReference);
                containerReference = Melmedex.MELMEDEX.Core.Addin.GetMelmedexDataContainerReferenceByContainerType("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", context.CommandContext, sysRef);
            }
            // InvokeAndWait returns only after the delete command has finished with the selected
            // reference.
            Commands.DeleteFileCommand.InvokeAndWait(context.CommandContext, GUIFilters.GetSelectedReference(context.View));
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Either kind of file selection is enough for the entry to appear; any other selection
            // hides it.
            context.Visible = GUIFilters.IsInputFileSelected(context.View) || GUIFilters.IsReferenceFileSelected(context.View);
        }
    }
}
