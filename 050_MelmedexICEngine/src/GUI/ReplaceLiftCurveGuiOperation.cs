/*
 * Adds a "Replace Lift Curve" entry to the "Engine Inputs" context menu that picks a new lift
 * curve file and runs AddLiftCurveCommand on it. It is shown only for this add-in's containers and
 * enabled only once their ICEData reference holds a lift curve path.
 */
using System;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI;
using Melmedex.ProjectSchematic;
using Melmedex.ICEngine.Commands;

namespace Melmedex.ICEngine.GUI
{
	/// <summary>
	/// gui operation to replace the lift curve file
	/// </summary>
	[Visibility(AttributeOptions.IsNotInToolbox | AttributeOptions.IsNotInAboutXMLInfo)]
    [GuiOperation("Replace Lift Curve")]
    [ContextMenuEntry(MenuLocationString = "Engine Inputs")]
    public class ReplaceLiftCurveGuiOperation : IGuiOperation, IGuiOperationContainer
	{
		void IGuiOperation.Invoke(GuiOperationContext context)
		{
            // A cancelled dialog leaves an empty path, which skips the command.
            FileDialogReturnData fileData = UIUtilities.ShowOpenFileDialog("Select A Lift Curve:", true);

            string meshData = fileData.SelectedPath;
            if (!string.IsNullOrEmpty(meshData))
            {
                AddLiftCurveCommand.InvokeAndWait(context.CommandContext, meshData);
            }
        }

        void IGuiOperationContainer.GuiItemCallBack(GuiInformationContext context)
        {
            // Starts hidden and disabled so any selection that fails the checks below leaves the
            // entry unavailable.
            context.Visible = false;
            context.Enabled = false;
            var qctx = context.QueryContext;
            IComponentSelection sel = context.View.GetSingleUISelection<IComponentSelection>();
            if (sel != null)
            {
                if (sel.Container.Type.Equals(Addin.ContainerName))
                {
                    context.Visible = true;
                    string liftCurvePath;
                    Core.DataModel.DataReference dataRef;
                    using (qctx.ContainerReadLock(sel.Container))
                    {
                        // Uses the first "ICEData" reference and reads it under the container read
                        // lock; indexing throws if the container has none.
                        dataRef = qctx.Project.GetDataReferencesByType(sel.Container, "ICEData")[0];
                        liftCurvePath = qctx.Project.GetProperty(dataRef, "LiftCurvePath") as string;
                    }

                    // Enabled only when a lift curve path is already stored, since this entry
                    // replaces an existing file.
                    if (!string.IsNullOrEmpty(liftCurvePath))
                    {
                        context.Enabled = true;
                    }
                }
            }
        }
	}
}
