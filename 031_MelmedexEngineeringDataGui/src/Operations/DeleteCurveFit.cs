/*
 * Deletes curve fittings from the property detail table. Invoke goes through the view's selected
 * tags and runs the DeleteCurveFitting command on each curve-fit tag whose fitted data reference
 * is still alive, waiting for each one to finish. GuiItemCallBack shows and enables the item only
 * under these conditions: the add-in is initialized, engineering data is being edited, the detail
 * view has focus, the view is "Property" and is backed by this workspace's DetailModel, and every
 * selected tag is a live curve fit in an editable container.
 */
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands.CurveFitting;
using Melmedex.EngineeringData.Gui.Models;

using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;

namespace Melmedex.EngineeringData.Gui.Operations
{
	[GuiOperation("Delete Curve Fitting", ImageName = "Delete16x16")]
	[ContextMenuEntry(Priority = 10.1f)]
	[MenuEntry("Edit", Priority = 10.1f)]
	[Visibility(AttributeOptions.ViewBasedWithin | AttributeOptions.HostCheck | AttributeOptions.ProductCheck)]
	[ApplicableView("Property")]


	public class DeleteCurveFit : IGuiOperation, IGuiOperationContainer

	{

		#region Implement IGuiOperation

		/// <summary>
		/// Interface IGuiOperation Implementation.
		/// </summary>
		/// <param name="context">IGuiOperation Context.</param>
		public void Invoke(GuiOperationContext context)
		{
			// We need to embed this in a command so that undo operations correctly revert the state
			foreach (SelectionTag tag in context.View.GetSelection<SelectionTag>())
			{
				DataReference dRef = null;
				// Tags of any other selection type leave dRef null, so they are skipped rather
				// than aborting the loop.
				if (tag.SelectionType == SelectionTag.ESelectionType.CurveFitType)
				{
					dRef = tag.CurveFitRegistry.CurveFittedDataReference;
				}

				// A null or no-longer-alive reference is skipped, so the command only ever
				// receives live data.
				if (dRef != null && dRef.IsAlive)
				{
					DeleteCurveFitting.InvokeAndWait(context.CommandContext, dRef);
				}
			}
		}



		/// <summary>
		/// Interface IGuiOperation Implementation.
		/// </summary>
		/// <param name="context">IGuiItemDeterminator Context.</param>
		public void GuiItemCallBack(GuiInformationContext context)
		{
			if (!Addin.HasInitialized ||
				!EditEngineeringData.IsEditingED(context.Workspace) ||
				!Addin.DetailViewHasFocus)
			{
				context.Visible = context.Enabled = false;
				return;
			}

			// The view's table model is compared by reference, so the item only applies to the
			// Property view that shows this workspace's DetailModel instance.
			if (context.View.Name != "Property" ||
				!ReferenceEquals((context.View as TableView).TableModel, DetailModel.Instance(context.Workspace)))
			{
				context.Visible = context.Enabled = false;
				return;
			}

			// A coordinate at view row index zero or below hides the item but leaves Enabled as it
			// was.
			if (context.Source != null && context.Source is Coordinate && (context.Source as Coordinate).ViewRowIndex <= 0)
			{
				context.Visible = false;
				return;
			}

			bool visibility = false;
			// A single failing tag hides and disables the whole item. An empty selection leaves
			// visibility false, so nothing is shown.
			foreach (SelectionTag tag in context.View.GetSelection<SelectionTag>())
			{
				// at least one curve fit type must be selected
				if (tag.SelectionType != SelectionTag.ESelectionType.CurveFitType || tag.CurveFitRegistry.CurveFittedDataReference == null ||
					!tag.CurveFitRegistry.CurveFittedDataReference.IsAlive)
				{
					context.Visible = context.Enabled = false;
					return;
				}

				// add all checks for enabling the item here:
				if (!Util.IsEDContainerEditable(context.QueryContext, tag.CurveFitRegistry.CurveFittedDataReference.Container) ||
					(Commands.Util.IsProjectEDContainer(context.QueryContext, tag.CurveFitRegistry.CurveFittedDataReference.Container) &&
					 EditEngineeringData.IsViewingSlaveEDCell))
				{
					context.Visible = context.Enabled = false;
					return;
				}

				visibility = true;
			}

			// This is reached only when every selected tag passed the checks.
			context.Visible = context.Enabled = visibility;
		}

		#endregion

	}



}
