using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using AddInRom = Melmedex.DesignXplorer.Commands.Addin;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Basic class for the GuiOperations previewing the design points of the model container selected in the schematic.
    /// </summary>
    public abstract class PreviewModelContainerBaseGuiOp : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// The container last previewed.
        /// </summary>
        protected DataContainerReference _container;

        public virtual void Invoke(GuiOperationContext context)
        {
            Execute(context);
        }

        /// <summary>
        /// Previews the design points of the selected container's model; false where there was none to preview.
        /// </summary>
        protected bool Execute(GuiOperationContext context)
        {
            ProjectSchematic.View.ProjectSchematicView schematic
                = context.View.Workspace.GetView("ProjectSchematic")
                as ProjectSchematic.View.ProjectSchematicView;
            if (schematic == null)
                return false;

            _container = schematic.GetSingleUISelection<DataContainerReference>();
            if (_container == null)
                return false;

            DataReference model = AddInRom.GetMetaModelFromContainer(context.QueryContext, _container);
            if (model == null)
                return false;

            CreateDesignPointsPreviewInvoker.InvokeAndWait(context.CommandContext, model, null);
            return true;
        }

        public virtual void GuiItemCallBack(GuiInformationContext context)
        {
            ProjectSchematic.View.ProjectSchematicView schematic
                = context.View.Workspace.GetView("ProjectSchematic")
                as ProjectSchematic.View.ProjectSchematicView;
            DataContainerReference container = schematic == null ? null : schematic.GetSingleUISelection<DataContainerReference>();
            context.Enabled = container != null && AddInRom.GetMetaModelFromContainer(context.QueryContext, container) != null;
        }
    }
}
