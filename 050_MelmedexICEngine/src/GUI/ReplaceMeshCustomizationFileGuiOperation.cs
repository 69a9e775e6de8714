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
                AddGeometryCustomizationFileCommand.InvokeAndWait(context.CommandContext, meshData);
            }
		}

        /// <summary>
        /// Visible for this add-in's containers and never enabled, because Enabled is set to true
        /// on no path.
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
                        // The reference is read under the container read lock but not used
                        // afterwards; indexing [0] still throws when the container has no
                        // "ICEData" reference.
                        dataRef = qctx.Project.GetDataReferencesByType(sel.Container, "ICEData")[0];
                    }
                }
            }
        }
    }
}
