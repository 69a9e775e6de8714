/*
 * Adds a material picked in the Toolbox into the container of the item selected in the Data view,
 * and controls when the Toolbox entry is enabled. Invoke takes the single Toolbox selection's
 * ItemRecord and the single Data view selection, then hands both to the static
 * DoAddMaterialToOutline. If the record's source is empty or no longer exists, the user is offered
 * removal from favorites, followed by a favorite-changed event. Otherwise the material is created
 * by name in the container and then linked to its source.
 */
using System;

using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;

using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Utilities.Locking;

using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Validation;

using Melmedex.EngineeringData.Gui.Models;

namespace Melmedex.EngineeringData.Gui.Operations
{
	[GuiOperation("Add To Outline")]
	[ApplicableView("Toolbox")]
	[ContextMenuEntry(Priority = 20.3f)]
	[Visibility(AttributeOptions.ContextMenuEntry | AttributeOptions.RibbonControlContextMenuEntry
	                                              | AttributeOptions.RibbonGui)]
	public class AddMaterialToOutline : IGuiOperation, IGuiOperationContainer
	{
		public void Invoke(GuiOperationContext context)
		{
			View toolboxView = context.Workspace.GetView(ViewName.TOOLBOX);
			IToolboxEntry te = toolboxView.GetSingleUISelection<IToolboxEntry>();
			if (te == null) return;
			// If the tag is not an ItemRecord, addIT is null and DoAddMaterialToOutline returns
			// without doing anything.
			ItemRecord addIT = te.Tag as ItemRecord;

			View edView = context.Workspace.GetView(TDView.VIEW_ID_DATA);
			if (edView == null) return;
			DataReference edDR = edView.GetSingleUISelection<DataReference>();
			if (edDR == null) return;

			DoAddMaterialToOutline(context.CommandContext, addIT, edDR.Container);			
		}

		static internal void DoAddMaterialToOutline(IProtectedContext context, ItemRecord item, DataContainerReference container)
		{
			// Only material records are handled; other item types pass through with no effect.
			if (item == null || container == null) return; 
			if (item.ItemType == EngineeringDataType.Material)
			{
				if (String.IsNullOrEmpty(item.Source) || !DataProviderManager.DataSourceExists(item.Source))
				{
					// The removal and the event on the target container happen only when the user
					// answers Yes.
					if (MessageBox.Show(null, Locale.RemoveNotExistItem(item.Name), Locale.ErrorDialogTitle,
						 MessageBoxType.Warning, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						Melmedex.EngineeringData.Commands.Addin.Favorite.RemoveItem(item.Source, item.Name, item.ItemType);
						EDAStandardDataEvent e = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", container);
						context.EventManager.PublishAndWait(e);
					}
				}
				else
				{
					try
					{
						DataReference materialDR = Commands.CreateMaterial.InvokeAndWait(context, container, item.Name);

						if (materialDR != null) // null means material already exists.
						{
							// The new material is linked to the source, split into unique ID,
							// company and provider name. An already existing material skips this
							// update.
							UpdateMaterial.InvokeAndWait(context, materialDR, DataProviderManager.GetUniqueIDFromDataSourceStr(item.Source),
								DataProviderManager.GetCompanyFromSourceString(item.Source), DataProviderManager.GetProviderNameFromSourceString(item.Source));
						}
					}
					catch (Exception e)
					{
						// Any exception from creation or update is shown to the user as its
						// message instead of propagating.
						MessageBox.Show(e.Message);
					}
				}
			}
		}  // DoAddMaterialToOutline

		public void GuiItemCallBack(GuiInformationContext context)
		{
			if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
			{
				context.Visible = context.Enabled = false;
				return;
			}
			IToolboxEntry te = context.View.GetSingleUISelection<IToolboxEntry>();
			// The entry stays hidden unless the Toolbox has a single selection tagged with an
			// ItemRecord and the Data view has a single selected reference to supply the target
			// container.
			if ((te == null) || !(te.Tag is ItemRecord))
			{
				context.Visible = context.Enabled = false;
				return;
			}
			View edView = context.Workspace.GetView(TDView.VIEW_ID_DATA);
			if (edView == null)
			{
				context.Visible = context.Enabled = false;
				return;
			}
			DataReference edDR = edView.GetSingleUISelection<DataReference>();
			if (edDR == null)
			{
				context.Visible = context.Enabled = false;
				return;
			}

			// From here on the entry is visible; the remaining checks only decide whether it is
			// enabled.
			context.Visible = true;

			if (!Util.IsEDContainerEditable(context.QueryContext, edDR.Container)) // the target container is NOT editable
			{
				context.Enabled = false;
				return;
			}
			//view is project engineering data container (Outline or Engineering Data) and a user is editing a slave cell then it should be disabled
			if (Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(context.QueryContext, edDR.Container) && EditEngineeringData.IsViewingSlaveEDCell)
			{
				context.Enabled = false;
				return;
			}
			context.Enabled = true;
		}
	}
}
