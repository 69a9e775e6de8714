/*
 * An operation, registered by Addin as a property edit action, that opens ICEngineMeshDialog with
 * the operation's context.
 */
using Melmedex.UI.Attributes;
using Melmedex.UI;
using Melmedex.Core;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.View;


namespace Melmedex.Meshing.GUI
{
    [GuiOperation("Set Values")]
    public class DisplayICEngineMeshDialogOperation : GuiOperation
    {
        public DisplayICEngineMeshDialogOperation()
        {
        }

        public override void Invoke(GuiOperationContext context)
        {
            var input = context.View.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
            
            // The dialog receives the whole operation context rather than a selected container.
            ICEngineMeshDialog icEngineMeshDialogOperation = new ICEngineMeshDialog(context);
            icEngineMeshDialogOperation.ShowDialog();

        }
        
    }
}
