/*
 * Context-menu operation under Geometry that lets the user pick a new geometry JScript file and
 * passes its path to AddGeometryCustomizationFileCommand. The entry is shown only for this
 * add-in's containers and is enabled only when a geometry script path is already stored.
 */
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit;
using Melmedex.Core.DataModel;
using Melmedex.Core;
using Melmedex.ICEngine.Commands;

namespace Melmedex.ICEngine.GUI
{
    [GuiOperation("Replace Geometry Customization File")]
    [ContextMenuEntry(MenuLocationString = "Geometry")]
    [Visibility(AttributeOptions.Visible)]
    public class ReplaceGeometryCustomizationFileGuiOperation : IGuiOperation, IGuiOperationContainer
    {
        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            var returnData = UIUtilities.ShowOpenFileDialog(@"Select A Geometry JScript File:", true);
            var filePath = returnData.SelectedPath;
            // Cancelling the dialog gives an empty path and nothing is run.
            if (!string.IsNullOrEmpty(filePath))
            {
                AddGeometryCustomizationFileCommand.InvokeAndWait(context.CommandContext, filePath);
            }
        }

        void IGuiOperationContainer.GuiItemCallBack(GuiInformationContext context)
        {
            // Hidden and disabled by default; only a matching single container selection turns
            // them on.
            context.Visible = false;
            context.Enabled = false;

            var queryContext = context.QueryContext;
            IComponentSelection componentSelection = context.View.GetSingleUISelection<IComponentSelection>();
            if (null != componentSelection && componentSelection.Container.Type.Equals(Addin.ContainerName))
            {
                context.Visible = true;
                string filePath;
                using (queryContext.ContainerReadLock(componentSelection.Container))
                {
                    // Reads the first ICEData reference of the container under a read lock; an
                    // empty stored path leaves the entry visible but disabled.
                    var dataReference = queryContext.Project.GetDataReferencesByType(componentSelection.Container, "ICEData")[0];
                    filePath = (string)queryContext.Project.GetProperty(dataReference, "GeometryJScriptFilePath");
                }
                if (!string.IsNullOrEmpty(filePath))
                {
                    context.Enabled = true;
                }
            }
        }
    }
}
