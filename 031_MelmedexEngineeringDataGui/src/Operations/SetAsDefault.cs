/*
 * Marks selected engineering data items as project defaults through AddToProjectDefaults, and
 * decides when that entry is shown. Invoke first handles Data view references, mapping material,
 * load and beam section types to an EngineeringDataType. It takes the source from the item's
 * Source property or, failing that, from its container. It then handles Toolbox entries tagged
 * with an ItemRecord. Each source string is split by DataProviderManager into unique ID, company
 * and provider name before the call. GuiItemCallBack hides the entry for invisible containers,
 * other types, and materials already marked default in favorites.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Toolkit;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;

using Melmedex.EngineeringData.Gui.Models;

namespace Melmedex.EngineeringData.Gui.Operations
{
	[GuiOperation("Set as Default", ImageName="Material24x16")]
	[Visibility(AttributeOptions.ContextMenuEntry | AttributeOptions.RibbonControlContextMenuEntry
	   | AttributeOptions.RibbonGui)]
	public class SetAsDefault : IGuiOperation, IGuiOperationContainer
	{
		public void Invoke(GuiOperationContext context)
		{
			string source = string.Empty;
			string matName = string.Empty;
			EngineeringDataType itemType = EngineeringDataType.Material;
			foreach (DataReference dr in context.View.GetSelection<DataReference>())
			{
				switch (dr.Type)
				{
					case MaterialType.MATERIAL:
						itemType = EngineeringDataType.Material;
						break;
					case LoadType.LOAD:
						itemType = EngineeringDataType.Load;
						break;
					case BeamSectionType.BEAM_SECTION:
						itemType = EngineeringDataType.Section;
						break;
					default:
						// An unsupported type returns from Invoke, so no later reference or
						// Toolbox entry is processed.
						return;
				}
				// The Source property is read under the container's read lock, which is released
				// at the end of the using block.
				using (LockHelper.ContainerReadLock(context.CommandContext, dr.Container))
				{
					source = context.Project.GetProperty(dr, "Source").ToString();
				}
				if (string.IsNullOrEmpty(source))
				{
					//a user could have set the source through the metadata, then this doesn't work
					EDContainer edc = Util.GetEDContainer(context.Project, dr.Container, false);
					// A null container leaves source empty, which leads to the message below.
					if (edc != null)
					{
						source = edc.Source;
					}
				}

				if (string.IsNullOrEmpty(source))
				{
					// Returning here skips the rest of the selection; items already passed to
					// AddToProjectDefaults keep that setting.
					MessageBox.Show(Locale.SaveItemBeforeAddToFavorite(dr.BaseName));
					return;
				}

				matName = dr.BaseName;
				// The reference's base name is passed, and the item type goes as its enum name
				// through ToString.
				AddToProjectDefaults.InvokeAndWait(context.CommandContext, matName,
					DataProviderManager.GetUniqueIDFromDataSourceStr(source), DataProviderManager.GetCompanyFromSourceString(source),
					DataProviderManager.GetProviderNameFromSourceString(source), itemType.ToString());
			}

			// if the selected items are non-favorite items ItemRecord set as default in favorites
			foreach (IToolboxEntry te in context.View.GetSelection<IToolboxEntry>())
			{
				ItemRecord irItem = te.Tag as ItemRecord;
				if (irItem == null)
				{
					// An entry without an ItemRecord tag ends Invoke, leaving later entries
					// unprocessed.
					return;
				}
				source = irItem.Source;
				itemType = irItem.ItemType;
				matName = irItem.Name;
				
				AddToProjectDefaults.InvokeAndWait(context.CommandContext, matName, DataProviderManager.GetUniqueIDFromDataSourceStr(source),
					DataProviderManager.GetCompanyFromSourceString(source), DataProviderManager.GetProviderNameFromSourceString(source), itemType.ToString());
			}

		}		

		public void GuiItemCallBack(GuiInformationContext context)
		{
			if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
			{
				context.Visible = context.Enabled = false;
				return;
			}

			bool visEnab = false;
			EDContainer edc = null;
			string sourceCheck = string.Empty;
			foreach (DataReference dr in context.View.GetSelection<DataReference>())
			{
				if (!Melmedex.EngineeringData.Commands.Util.IsVisibleEDContainer(context.QueryContext, dr.Container))
				{
					context.Visible = context.Enabled = false;
					return;
				}
				// edc is fetched for every reference but is read only for a sourceless material in
				// the favorite library.
				edc = Util.GetEDContainer(context.QueryContext.Project, dr.Container, false);

				ItemRecord irItem = null;
				switch (dr.Type)
				{
					case BeamSectionType.BEAM_SECTION:
					case LoadType.LOAD:
						break;
					case MaterialType.MATERIAL:
						IMaterial mat = context.QueryContext.Project.Bind<IMaterial>(dr);
						sourceCheck = mat.UniqueSource(context.QueryContext);
						if (string.IsNullOrEmpty(sourceCheck))
						{
							if (context.QueryContext.Project.GetContainerType(dr.Container) != "ignore:Engineering Data Favorite Library")
							{
								context.Visible = context.Enabled = false;
								return;
							}
							sourceCheck = edc.Source;
						}
						if(!string.IsNullOrEmpty(sourceCheck)) irItem = Melmedex.EngineeringData.Commands.Addin.Favorite.GetItem(sourceCheck, null, mat.NameInSource, EngineeringDataType.Material);
						break;
					default:
						context.Visible = context.Enabled = false;
						return;
				}

				// Only materials can produce irItem, so loads and sections are always accepted
				// here. A material whose favorite record is already default hides the entry for
				// the whole selection.
				if (irItem != null && irItem.IsDefault)
				{
					context.Visible = context.Enabled = false;
					return;
				}
				else
				{
					visEnab = true;
				}
			}
			// Toolbox entries are checked only when no Data view reference passed. Every entry
			// must carry an ItemRecord tag, and an empty selection leaves the entry hidden.
			if (!visEnab)
			{
				foreach (IToolboxEntry te in context.View.GetSelection<IToolboxEntry>())
				{
					if (!(te.Tag is ItemRecord))
					{
						context.Visible = context.Enabled = false;
						return;
					}
					visEnab = true;
				}
			}
			context.Visible = context.Enabled = visEnab;
		}
	}
}
