/*
 * Deletes the materials selected in the Data view. Invoke runs Commands.DeleteMaterial on each
 * selected reference of type "Material", one at a time, waiting for each to finish.
 * GuiItemCallBack hides the item for a table coordinate at row index zero or below. Otherwise it
 * defers to Util.BaseGUIItemContextCheckForMaterials and labels the item with Locale.DeleteItem.
 */
using Melmedex.Core.DataModel;

using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.Gui.Operations
{
	/// <summary>
	/// Deletes the selected materials from a project.
	/// </summary>
	[GuiOperation("Delete Material", ImageName = "Delete16x16")]
	[ContextMenuEntry(Priority = 10.1f)]
	[Visibility(AttributeOptions.ViewBasedWithin | AttributeOptions.HostCheck | AttributeOptions.ProductCheck)]
	[MenuEntry("Edit", Priority = 20.1f)]
	[ApplicableView("Data")]
	public class DeleteMaterial : IGuiOperation, IGuiOperationContainer

	{

		#region Implement IGuiOperation

		/// <summary>
		/// Interface IGuiOperation Implementation.
		/// </summary>
		/// <param name="context">IGuiOperation Context.</param>
		public void Invoke(GuiOperationContext context)
		{
			var selectedDataReferences = context.View.GetSelection<DataReference>();

			foreach (var selectedRef in selectedDataReferences)
			{
				// References of other types in a mixed selection are skipped, not treated as
				// errors.
				if (selectedRef.Type == "Material")
				{
					Commands.DeleteMaterial.InvokeAndWait(context.CommandContext, selectedRef);
				}
			}
		}

		/// <summary>
		/// Interface IGuiOperation Implementation.
		/// </summary>
		/// <param name="context">IGuiItemDeterminator Context.</param>
		public void GuiItemCallBack(GuiInformationContext context)
		{
			// A coordinate at view row index zero or below hides the item and returns before the
			// shared material check runs.
			if (context.Source != null && context.Source is Melmedex.UI.Views.TableModel.Coordinate &&
				 (context.Source as Melmedex.UI.Views.TableModel.Coordinate).ViewRowIndex <= 0)
			{
				context.Visible = false;
				return;
			}
			Util.BaseGUIItemContextCheckForMaterials(context, false);
			// The label is assigned after the shared check, so this is the text the item ends up
			// with.
			context.Text = Locale.DeleteItem;
		}

		#endregion
	}
}
