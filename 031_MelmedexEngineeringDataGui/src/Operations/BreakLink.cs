/*
 * Breaks the link between selected materials and their source through UnlinkMaterialFromSource,
 * and decides when that entry is shown and enabled. GuiItemCallBack takes candidate materials from
 * Util.BaseGUIItemContextCheckForMaterials. It stops at the first one that sits in a project
 * container while a slave cell is viewed, or whose source is empty or no longer exists.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Commands;

using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.DataProvider;

using System.Collections.Generic;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melmedex.UI.Views;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Gui.Operations
{
	[GuiOperation("Break Link to Source", ImageName = "LinkBreak16x16")]
	[ApplicableView("Data")]
	[ContextMenuEntry(Priority = 12.11f)]
	[Visibility(AttributeOptions.ContextMenuEntry |
				AttributeOptions.RibbonControlContextMenuEntry |
				AttributeOptions.RibbonGui)]
	public class BreakLink : IGuiOperation, IGuiOperationContainer
	{
		public void Invoke(GuiOperationContext context)
		{
			foreach (DataReference entity in context.View.GetSelection<DataReference>())
			{
				// Null and non-material references in the selection are skipped.
				if ((entity != null) && entity.Type == MaterialType.MATERIAL)
				{
					UnlinkMaterialFromSource.InvokeAndWait(context.CommandContext, entity);
				}
			}
		}

		public void GuiItemCallBack(GuiInformationContext context)
		{
			//this gui item call is from outline model context menu
			if (context.Source != null && context.Source is Coordinate && (context.Source as Coordinate).ViewRowIndex <= 0)
			{
				context.Visible = false;
				return;
			}

			bool vis = false;
			IEnumerable<DataReference> entities = Util.BaseGUIItemContextCheckForMaterials(context, false);
			foreach (DataReference entity in entities)
			{
				if (Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(context.QueryContext, entity.Container) && EditEngineeringData.IsViewingSlaveEDCell)
				{
					// Setting vis to false here hides the entry even when earlier materials
					// passed.
					vis = false;
					break;
				}
				IMaterial mat = context.QueryContext.Project.Bind<IMaterial>(entity);
				if (string.IsNullOrEmpty(mat.UniqueSource(context.QueryContext)) || !Melmedex.EngineeringData.DataProvider.DataProviderManager.DataSourceExists(mat.UniqueSource(context.QueryContext)))
				{
					// This disables the entry but keeps vis from earlier materials, so the entry
					// can stay visible but disabled. If this is the first material, vis is still
					// false and the entry is hidden.
					context.Enabled = false;
					break;
				}

				vis = true;
			}
			context.Visible = vis;
			// Enabled combines vis with any disabling done inside the loop.
			context.Enabled = vis && context.Enabled;
		}
	}
}
