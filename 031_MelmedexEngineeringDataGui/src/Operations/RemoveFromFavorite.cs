/*
 * Removes materials from favorites in two forms: references in the favorite items container of the
 * Data view, or Toolbox item records that are found in the favorites list. Invoke and
 * GuiItemCallBack apply the same two tests with references checked first. Invoke looks at item
 * records only when no reference is selected; GuiItemCallBack looks at them only when no reference
 * matched.
 */
using System;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.UI.Views;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Toolkit;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;


using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

using Melmedex.EngineeringData.Gui.Models;

namespace Melmedex.EngineeringData.Gui.Operations
{
	[GuiOperation("Delete", ImageName = "delete")]
	[ApplicableView("Toolbox")]
	[ApplicableView("Data")]
	[ContextMenuEntry(Priority = 25.1f)]
	[Visibility(AttributeOptions.ContextMenuEntry | AttributeOptions.RibbonControlContextMenuEntry
		 | AttributeOptions.RibbonGui)]
	public class RemoveFromFavorite : IGuiOperation, IGuiOperationContainer
	{
		public void Invoke(GuiOperationContext context)
		{
			// DeleteFromFavorite receives either the reference, or the record's source, format,
			// name and type, with the other argument group left null.
			if (context.View.GetSelection<DataReference>().Count > 0)
			{
				foreach (DataReference dr in context.View.GetSelection<DataReference>())
				{
					if ((dr != null) && dr.Type == MaterialType.MATERIAL 
						&& context.View.Project.GetContainerType(dr.Container) == "ignore:Engineering Data Favorite Items Container")
					{
						DeleteFromFavorite.InvokeAndWait(context.CommandContext, dr, null, null, null, EngineeringDataType.Material); //Material = 1
					}
				}
			}
			else
			{
				foreach (ItemRecord irItem in context.View.GetSelection<ItemRecord>())
				{
					// Records not currently in favorites are skipped, so the delete command only
					// sees existing favorites.
					if (irItem.ItemType == EngineeringDataType.Material && Melmedex.EngineeringData.Commands.Addin.Favorite.GetItem(irItem.Source, irItem.SourceFormat, irItem.Name, irItem.ItemType) != null)
					{
						DeleteFromFavorite.InvokeAndWait(context.CommandContext, null, irItem.Source, irItem.SourceFormat, irItem.Name, irItem.ItemType); //Material = 1
					}
				}
			}
		}

		public void GuiItemCallBack(GuiInformationContext context)
		{
			if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
			{
				context.Visible = context.Enabled = false;
				return;
			}

			// if one of the selected items is a material in the favorite container, show the operation
			foreach (DataReference dr in context.View.GetSelection<DataReference>())
			{
				if ((dr != null) && dr.Type == MaterialType.MATERIAL
						&& context.View.Project.GetContainerType(dr.Container) == "ignore:Engineering Data Favorite Items Container")
				{
					// The first matching reference is enough to show and enable the entry.
					context.Visible = context.Enabled = true;
					return;
				}
			}

			// if the selected items are non-favorite items ItemRecord show if it is in favorites
			foreach (ItemRecord irItem in context.View.GetSelection<ItemRecord>())
			{
				// As in Invoke, this check limits the item type to materials.
				if (irItem.ItemType == EngineeringDataType.Material && Melmedex.EngineeringData.Commands.Addin.Favorite.GetItem(irItem.Source, irItem.SourceFormat, irItem.Name, irItem.ItemType) != null)
				{
					// One record found in favorites shows the entry. If no reference or record
					// matches, the method returns without assigning Visible or Enabled.
					context.Visible = context.Enabled = true;
					return;
				}
			}		
		
		}

	}
}
