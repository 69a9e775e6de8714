using System;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using System.IO;
using Melmedex.UI;
using Melmedex.ProjectSchematic;
using Melmedex.ICEngine.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;

namespace Melmedex.ICEngine.GUI
{
	/// <summary>
	/// gui operation to replace the mesh customization file
	/// </summary>
	[Visibility(AttributeOptions.None)]
    [GuiOperation("Replace Mesh Customization File")]
    [ContextMenuEntry(MenuLocationString = "Mesh")]
    public class ReplaceMeshCustomizationFileGuiOperation : IGuiOperation, IGuiOperationContainer
	{
		/// <summary>
		/// Leaves the setup unchanged when no file is chosen.
		/// </summary>
		void IGuiOperation.Invoke(GuiOperationContext context)
		{
            FileDialogReturnData fileData = UIUtilities.ShowOpenFileDialog("Select A Mesh JScript File:", true);

            string meshData = fileData.SelectedPath;
            if (!string.IsNullOrEmpty(meshData))
            {
                AddMeshCustomizationFileCommand.InvokeAndWait(context.CommandContext, meshData);
            }
		}

        /// <summary>
        /// Shown for this add-in's containers, and enabled once the container holds a mesh script
        /// path, since this command replaces an existing file.
        /// </summary>
        void IGuiOperationContainer.GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = false;
            context.Enabled = false;
            var qctx = context.QueryContext;
            IComponentSelection sel = context.View.GetSingleUISelection<IComponentSelection>();
            if (sel != null)
            {
                if (sel.Container.Type.Equals(Addin.ContainerName))
                {
                    context.Visible = true;
                    DataReference dataRef;
                    using (qctx.ContainerReadLock(sel.Container))
                    {
                        // Indexing [0] throws when the container has no "ICEData" reference.
                        dataRef = qctx.Project.GetDataReferencesByType(sel.Container, "ICEData")[0];
                        context.Enabled = !string.IsNullOrEmpty((string)qctx.Project.GetProperty(dataRef, "MeshJScriptFilePath"));
                    }
                }
            }
        }
    }
}
