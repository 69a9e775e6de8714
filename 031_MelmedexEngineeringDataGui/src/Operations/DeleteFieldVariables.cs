/*
 * Deletes a field variable from the library toolbox. Both methods first require three things: the
 * add-in is initialized, engineering data is being edited, and the view is "Toolbox". They then
 * require the Data view's selection to be exactly one Material reference, and check its container
 * under a read lock. Invoke takes the single selected entry's FieldVariableDataTag, removes its
 * data from FieldVariableRegistry's toolbox list and fully refreshes LibraryToolboxModel.
 * GuiItemCallBack shows the item only for field variable entries whose text is neither the custom
 * field variable label nor a name in MaterialVariableTypeName.DefinedFieldVariables, so predefined
 * variables cannot be deleted from here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.DataModel;

using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;

using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.GUI.Operations
{
	/// <summary>
	/// Deletes a Field Variables from the library toolbox
	/// </summary>
	[GuiOperation("Delete", ImageName = "Delete16x16")]
	[ContextMenuEntry(Priority = 10.1f)]
	[Visibility(AttributeOptions.ViewBasedWithin | AttributeOptions.HostCheck | AttributeOptions.ProductCheck)]
	public class DeleteFieldVariables : IGuiOperation, IGuiOperationContainer

	{

		#region Implement IGuiOperation

		/// <summary>
		/// Deletes a Field Variable from the library toolbox
		/// </summary>
		/// <param name="context">IGuiOperation Context.</param>
		public void Invoke(GuiOperationContext context)
		{
			if (!Gui.Addin.HasInitialized ||
				!Gui.Operations.EditEngineeringData.IsEditingED(context.Workspace) ||
				context.View.Name != "Toolbox")
			{
				return;
			}

			DataReference materialDataReference = null;

			// Only the first Material reference is accepted. Any additional or non-Material
			// reference returns immediately, so a multi-selection in the Data view deletes
			// nothing.
			foreach (DataReference dref in context.Workspace.GetView("Data").GetSelection<DataReference>())
			{
				if (materialDataReference == null && dref.Type == "Material")
				{
					materialDataReference = dref;
				}
				else
				{
					return;
				}
			}

			if (materialDataReference == null)
			{
				return;
			}

			// The container read lock covers the editability checks and the removal, and is
			// released by the using block on every return path.
			using (LockHelper.ContainerReadLock(context.CommandContext, materialDataReference.Container))
			{
				// The container must be engineering data and editable. A project container is also
				// refused while a slave engineering data cell is being viewed.
				if (!Commands.Util.IsEDContainer(context.CommandContext, materialDataReference.Container) ||
					!Gui.Util.IsEDContainerEditable(context.CommandContext, materialDataReference.Container) ||
					(Commands.Util.IsProjectEDContainer(context.CommandContext, materialDataReference.Container) &&
					 Gui.Operations.EditEngineeringData.IsViewingSlaveEDCell))
				{
					return;
				}

				IMaterial partAssembly = context.CommandContext.Project.Bind<IMaterial>(materialDataReference);

				// Exactly one toolbox entry must be selected, so the loop runs once.
				if (context.View.GetSelection<IToolboxEntry>().Count != 1)
				{
					return;
				}

				foreach (var n in context.View.GetSelection<IToolboxEntry>())
				{
					var tag = n.Tag as FieldVariableDataTag;
					// An entry whose tag is not a FieldVariableDataTag ends the call without
					// changing the registry.
					if (tag == null)
					{
						return;
					}

					// The tag's data is removed from the registry's toolbox list, and the refresh
					// then rebuilds the toolbox from that list.
					FieldVariableRegistry.Instance().ToolboxFieldVariables.Remove(tag.Data as DataModel.FieldVariableData);

					LibraryToolboxModel.Instance(context.Workspace).FullRefresh();
				}
			}
		}

		#endregion

		/// <summary>
		/// Checks if the Field Variable can be deleted from the library toolbox.
		/// </summary>
		public void GuiItemCallBack(GuiInformationContext context)
		{
			if (!Gui.Addin.HasInitialized ||
				!Gui.Operations.EditEngineeringData.IsEditingED(context.Workspace) ||
				context.View.Name != "Toolbox")
			{
				context.Visible = context.Enabled = false;
				return;
			}

			DataReference materialDataReference = null;

			foreach (DataReference dref in context.Workspace.GetView("Data").GetSelection<DataReference>())
			{
				if (materialDataReference == null && dref.Type == "Material")
				{
					materialDataReference = dref;
				}
				else
				{
					context.Visible = context.Enabled = false;
					return;
				}
			}

			if (materialDataReference == null)
			{
				context.Visible = context.Enabled = false;
				return;
			}

			// These are the same checks as in Invoke, run against the query context.
			using (LockHelper.ContainerReadLock(context.QueryContext, materialDataReference.Container))
			{
				if (!Commands.Util.IsEDContainer(context.QueryContext, materialDataReference.Container) ||
					!Gui.Util.IsEDContainerEditable(context.QueryContext, materialDataReference.Container) ||
					(Commands.Util.IsProjectEDContainer(context.QueryContext, materialDataReference.Container) &&
					 Gui.Operations.EditEngineeringData.IsViewingSlaveEDCell))
				{
					context.Visible = context.Enabled = false;
					return;
				}

				// The material is bound only to gate visibility at the end.
				IMaterial partAssembly = context.QueryContext.Project.Bind<IMaterial>(materialDataReference);

				if (context.View.GetSelection<IToolboxEntry>().Count != 1)
				{
					return;
				}

				bool result = false;
				foreach (var n in context.View.GetSelection<IToolboxEntry>())
				{
					// Example: an entry whose text is a key of DefinedFieldVariables fails this
					// test, leaving result false and the item hidden.
					if (n.Tag is FieldVariableDataTag &&
						n.Text != Gui.Locale.CustomFieldVariable() &&
						!MaterialVariableTypeName.DefinedFieldVariables.Keys.Contains(n.Text))
					{
						result = true;
					}
				}

				// Even a deletable entry stays hidden if the material reference could not be
				// bound.
				result = result && partAssembly != null;

				context.Visible = result;
				// A material suppressed for editing keeps the item visible but disabled.
				context.Enabled = result && !Commands.Util.IsEntitySuppressedForEditing(context.QueryContext, materialDataReference);
			}
		}
	}
}
