/*
 * Removes the input mesh selected in the Data view of an FEM setup after the user confirms. The
 * entry is shown only for selections that bind as an InputMeshObject, and removal is refused while
 * the editor status flag is set and only one input mesh remains.
 */
namespace Melmedex.FEModeler.GUI
{
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Attributes;
    using Melmedex.FEModeler.Core.DataModel;
    using Melmedex.UI.Standard;
    using Melmedex.UI;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.FEModeler.Core.Commands;
    using Melmedex.UI.Toolkit;
    using Melmedex.Core.Locale;
    using Melmedex.FEModeler.Core.Queries;
    using Melmedex.Core.Commands;
    using Melmedex.Addins.Infrastructure.StaticHelpers;

    [GuiOperation("Delete File", ImageName = "delete")]
    [ContextMenuEntry(Priority = 5, IsDefault = false)]
    [Visibility(Melmedex.UI.Attributes.AttributeOptions.DataSelected)]
    public class DeleteFile : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference dcr = Addin.GetFEMContainerFromSelection(context.View);
            Output<bool> closed = new Output<bool>();
            // Only the first status output is requested; the other two slots are passed as null.
            EditorStatusInvoker.InvokeAndWait(context.CommandContext, dcr, closed, null, null);
            if (closed.Get())
            {
                // if we have only one input mesh left and the editor is running, we skip the command
                DataReference modelRef = Addin.GetFEMModel(context.CommandContext, dcr);
                FEModeler.Core.DataModel.ModelObject model = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.TryBind<ModelObject>(context.CommandContext, modelRef);
                // With more than one mesh left the flow falls through to the confirmation even
                // while the flag is set.
                if (model.InputMeshes.Count == 1)
                {
                    MessageBox.Show(
                        UIManager.Instance.MainWindow.Window,
                        Melmedex.Core.Locale.Message.Format("You cannot remove the last input mesh while the Editor is running. Please close the Editor before."),
                        "MELMEDEX Workbench",
                        MessageBoxType.Warning,
                        MessageBoxButtons.OK);
                    return;
                }
            }

            // Only Cancel aborts; OK goes on to removal.
            if (MessageBox.Show(
                UIManager.Instance.MainWindow.Window,
                Melmedex.Core.Locale.Message.Format("This operation will remove the selected input mesh. Do you want to proceed ?"),
                "MELMEDEX Workbench",
                MessageBoxType.Warning,
                MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                return;

            // The mesh is taken from the Data view selection again, the same source
            // GuiItemCallBack checks.
            RemoveInputMeshInvoker.InvokeAndWait(context.CommandContext, Addin.GetSelectedReference(context.View), false);
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Null when the active view is not the Data view or nothing single is selected, which
            // hides the entry.
            DataReference dr = Addin.GetSelectedReference(guiInformation.View);
            if (dr == null)
            {
                guiInformation.Visible = false;
                return;
            }

            // A selected reference that does not bind as InputMeshObject also hides the entry.
            FEModeler.Core.DataModel.InputMeshObject inputMesh = DataModelHelper.TryBind<InputMeshObject>(CurrentContext.AsQueryContext, dr);
            if (inputMesh == null)
            {
                guiInformation.Visible = false;
                return;
            }

            guiInformation.Visible = true;
        }
    }
}
