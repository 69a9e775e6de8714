/*
 * Adds materials selected in the Data view from the favorite library into the project's current
 * target container, and decides when that menu or ribbon entry is shown. Invoke and
 * GuiItemCallBack share IsEntityApplicable, which accepts only live material references inside a
 * project container of the favorite-library type. For each accepted material, Invoke splits the
 * material's unique source string into ID, company and provider name and asks ReadMaterial to load
 * it into ContainersTableModel's container. The outline is then told to update.
 */
using System;

using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using Melmedex.UI.Views;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;


using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Utilities.Locking;

using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Utilities;

using Melmedex.EngineeringData.Gui.Models;

namespace Melmedex.EngineeringData.Gui.Operations
{
	[GuiOperation("Add Material To Project", ImageName = "Add12x12")]
	[ApplicableView("Data")]
	[ContextMenuEntry(Priority = 9)]
	[Visibility(AttributeOptions.ContextMenuEntry
			  | AttributeOptions.RibbonControlContextMenuEntry
			  | AttributeOptions.RibbonGui)]
	public class AddMaterialFromLibrary : IGuiOperation, IGuiOperationContainer
	{
		public void Invoke(GuiOperationContext context)
		{
			View view = context.Workspace.GetView(TDView.VIEW_ID_DATA);
			// Nothing is read, and the outline is not notified, when there is no Data view, no
			// target container is set in ContainersTableModel, or a slave cell is being viewed.
			if ((view == null) || (ContainersTableModel.Instance(context.Workspace).Container == null) || EditEngineeringData.IsViewingSlaveEDCell)
				return;

			foreach (DataReference entity in view.GetSelection<DataReference>())
			{
				if (IsEntityApplicable(context.CommandContext, entity))
				{
					// get the material object
					IMaterial mat = context.Project.TryBind<IMaterial>(entity);
					// UniqueSource is evaluated once for each part that DataProviderManager
					// extracts. The material is requested by its name in the source, not by its
					// display name.
					ReadMaterial.InvokeAndWait(context.CommandContext,
							ContainersTableModel.Instance(context.Workspace).Container, mat.NameInSource,
							DataProviderManager.GetUniqueIDFromDataSourceStr(mat.UniqueSource(context.CommandContext)),
							DataProviderManager.GetCompanyFromSourceString(mat.UniqueSource(context.CommandContext)),
							DataProviderManager.GetProviderNameFromSourceString(mat.UniqueSource(context.CommandContext)));
				}
			}

			// There is one notification after the loop, so the outline refreshes once however many
			// materials were read.
			OutlineModel.Instance(context.Workspace).NotifyObservers(ViewModelEvent.UPDATE);
		}

		public void GuiItemCallBack(GuiInformationContext context)
		{
			if (!Melmedex.EngineeringData.Commands.Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
			{
				context.Visible = context.Enabled = false;
				return;
			}
			if ((context.View.Name != TDView.VIEW_ID_DATA) || (ContainersTableModel.Instance(context.Workspace).Container == null) || EditEngineeringData.IsViewingSlaveEDCell)
			{
				context.Visible = context.Enabled = false;
				return;
			}
			//this gui item call is from outline model context menu
			if (context.Source != null && context.Source is Melmedex.UI.Views.TableModel.Coordinate && (context.Source as Melmedex.UI.Views.TableModel.Coordinate).ViewRowIndex <= 0)
			{
				context.Visible = context.Enabled = false;
				return;
			}

			// This label is used in the menu text built below, so an empty label hides the entry.
			if (String.IsNullOrEmpty(ContainersTableModel.Instance(context.Workspace).ContainerLabelInProjectSchematic))
			{
				context.Visible = context.Enabled = false;
				return;
			}

			// The loop stops at the first item in an editable container, which leaves the entry
			// shown but disabled, or at the first non-applicable item, which hides it. An empty
			// selection leaves hasMaterialsSelected false, so the entry is hidden.
			bool hasMaterialsSelected = false;
			foreach (DataReference dr in context.View.GetSelection<DataReference>())
			{
				if (Util.IsEDContainerEditable(context.QueryContext, dr.Container)) // a user selected some data in a local container, allowed but can not add to project
				{
					context.Visible = true;
					context.Enabled = false;
					return;
				}
				if (!IsEntityApplicable(context.QueryContext, dr))
				{
					context.Visible = context.Enabled = false;
					return;
				}
				hasMaterialsSelected = true;
			}

			if (hasMaterialsSelected)
			{
				context.Text = Melmedex.EngineeringData.Gui.Locale.AddToProject(ContainersTableModel.Instance(context.Workspace).CoordinateInProjectSchematic,
					ContainersTableModel.Instance(context.Workspace).ContainerLabelInProjectSchematic);
				context.Visible = context.Enabled = true;
				return;
			}
			context.Visible = context.Enabled = false;
		}

		private bool IsEntityApplicable(IQueryContext context, DataReference entity)
		{
			if (entity == null || !entity.IsAlive || entity.Type != MaterialType.MATERIAL)
			{
				return false;
			}
			DataContainerReference container = entity.Container;
			if (container == null || !context.Project.HasContainer(container))
			{
				return false;
			}
			string containerType = context.Project.GetContainerType(container);
			// Only this exact container type string passes. Every other container type, including
			// editable local ones, is rejected.
			if (!containerType.Equals("ignore:Engineering Data Favorite Library"))
			{
				return false;
			}
			return true;
		}
	}
}
