/*
 * Adds selected materials, loads or beam sections from the Data view to the favorites list, and
 * governs when that entry shows. IsAcceptableAsFavorite is the shared filter: the reference must
 * sit in a visible engineering data container and be one of those three types. A material must
 * also not already be in favorites under its source and name in source. DoAddToFavorite refuses,
 * with a message, a material that has neither its own source nor a source on its container;
 * otherwise it passes the reference to the AddToFavorite command.
 */
using System;

using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;


using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataProvider;

using Melmedex.EngineeringData.Gui.Models;


namespace Melmedex.EngineeringData.Gui.Operations
{
	[GuiOperation("Add to Favorites", ImageName = "Favorites16x16")]
	[ApplicableView("Data")]
	[ContextMenuEntry(Priority = 20.1f)]
	[Visibility(AttributeOptions.ContextMenuEntry | AttributeOptions.RibbonControlContextMenuEntry
		 | AttributeOptions.RibbonGui)]
	public class AddToFavorite : IGuiOperation, IGuiOperationContainer
	{
		public virtual void Invoke(GuiOperationContext context)
		{
			foreach (DataReference dr in context.View.GetSelection<DataReference>())
			{
				if (IsAcceptableAsFavorite(context.CommandContext, dr))
				{
					DoAddToFavorite(context.CommandContext, dr);
				}
			}
		}

		static internal void DoAddToFavorite(IProtectedContext context, DataReference drItem)
		{
			// The container is fetched before the type check, but edc.Source is read only for
			// materials.
			EDContainer edc = Util.GetEDContainer(context.Project, drItem.Container, false);
			if (drItem.Type == MaterialType.MATERIAL)
			{
				IMaterial mat = context.Project.Bind<IMaterial>(drItem);
				// Either the material's own unique source or its container's source is enough. The
				// user is asked to save first only when both are empty.
				if (string.IsNullOrEmpty(mat.UniqueSource(context)) && string.IsNullOrEmpty(edc.Source))
				{
					MessageBox.Show(Locale.SaveItemBeforeAddToFavorite(drItem.Name));
					return;
				}
				else
				{
					Melmedex.EngineeringData.Commands.AddToFavorite.InvokeAndWait(context, drItem);
				}
			}
			else
			{
				Melmedex.EngineeringData.Commands.AddToFavorite.InvokeAndWait(context, drItem);
			}
		}

		public virtual void GuiItemCallBack(GuiInformationContext context)
		{
			if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
			{
				context.Visible = context.Enabled = false;
				return;
			}
			//this gui item call is from outline model sections tree context menu
			if (context.Source != null && context.Source is Melmedex.UI.Views.TableModel.Coordinate && (context.Source as Melmedex.UI.Views.TableModel.Coordinate).ViewRowIndex <= 0)
			{
				context.Visible = context.Enabled = false;
				return;
			}
			// The loop stops at the first reference in an editable container, which leaves the
			// entry visible but disabled, or at the first unacceptable one, which hides it. An
			// empty selection leaves enabled false.
			bool enabled = false;
			foreach (DataReference dr in context.View.GetSelection<DataReference>())
			{
				if (Util.IsEDContainerEditable(context.QueryContext, dr.Container)) // a user selected some data in a local container, allowed but can not add to project
				{
					context.Visible = true;
					context.Enabled = false;
					return;
				}
				if (!IsAcceptableAsFavorite(context.QueryContext, dr))
				{
					context.Visible = context.Enabled = false;
					return;
				}
				enabled = true;
			}
			context.Visible = context.Enabled = enabled;
		}

		static internal bool IsAcceptableAsFavorite(IQueryContext context, DataReference entity)
		{
			if (entity == null)
			{
				return false;
			}
			if(!Melmedex.EngineeringData.Commands.Util.IsVisibleEDContainer(context, entity.Container))
			{
				return false;
			}
			ItemRecord itemAdd = null;
			string sourceDR = string.Empty;
            switch (entity.Type)
            {
				// Loads and beam sections skip the favorites lookup, so they pass whenever their
				// container is visible.
				case LoadType.LOAD:
				case BeamSectionType.BEAM_SECTION:
					break;
				case MaterialType.MATERIAL:
					IMaterial mat = context.Project.Bind<IMaterial>(entity);
					sourceDR = mat.UniqueSource(context);
					// A material with no source of its own falls back to its container's source,
					// but only in the favorite-library container; in any other container it is
					// rejected.
					if (string.IsNullOrEmpty(sourceDR))
					{
						//for the favorite library copy command, this copy command is from a read only container
						if (context.Project.GetContainerType(entity.Container) != "ignore:Engineering Data Favorite Library")
						{
							return false;
						}
						EDContainer edc = Util.GetEDContainer(context.Project, entity.Container, false);
						sourceDR = edc.Source;
					}

					if (!string.IsNullOrEmpty(sourceDR))
					{
						// The lookup passes null for the format and matches on source, name in
						// source and material type. A found record means the material is already a
						// favorite.
						itemAdd = Melmedex.EngineeringData.Commands.Addin.Favorite.GetItem(sourceDR, (string)null, mat.NameInSource, EngineeringDataType.Material);
					}
					break;
				default:
					return false;
			}
			// Returns true when no matching favorite was found, including when the source stayed
			// empty and no lookup ran.
			return itemAdd == null;
		} // Is acceptable as favorite
	}
}
