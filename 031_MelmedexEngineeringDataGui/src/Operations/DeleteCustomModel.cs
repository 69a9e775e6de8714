/*
 * Removes a user-defined custom model entry from the library toolbox. Both methods first require
 * three things: the add-in is initialized, engineering data is being edited, and the view is
 * "Toolbox". They then require the Data view's selection to be exactly one Material reference, and
 * check that material's container under a read lock. Invoke removes the selected tag's model from
 * CustomModelRegistry and fully refreshes LibraryToolboxModel. GuiItemCallBack makes the item
 * visible only for a custom model entry other than the create entry, and enabled only when the
 * master material has no property named after that model and the material is not suppressed for
 * editing.
 */
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;

using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.GUI.Operations
{
	[GuiOperation("Delete", ImageName = "Delete16x16")]
	[ContextMenuEntry(Priority = 10.1f)]
	[Visibility(AttributeOptions.ViewBasedWithin | AttributeOptions.HostCheck | AttributeOptions.ProductCheck)]
	public class DeleteCustomModel : IGuiOperation, IGuiOperationContainer
	{
		public void Invoke(GuiOperationContext context)
		{
			if (!Gui.Addin.HasInitialized ||
				!Gui.Operations.EditEngineeringData.IsEditingED(context.Workspace) ||
				context.View.Name != "Toolbox")
			{
				return;
			}

			DataReference partAssemblyDataReference = null;

			// The first Material reference is kept. A second reference of any type, or a
			// non-Material first one, aborts the call, so selecting two materials does nothing.
			foreach (DataReference dref in context.Workspace.GetView("Data").GetSelection<DataReference>())
			{
				if (partAssemblyDataReference == null && dref.Type == "Material")
				{
					partAssemblyDataReference = dref;
				}
				else
				{
					return;
				}
			}

			if (partAssemblyDataReference == null)
			{
				return;
			}

			// The read lock is held during the container checks and the removal. The using block
			// releases it on every early return.
			using (LockHelper.ContainerReadLock(context.CommandContext, partAssemblyDataReference.Container))
			{
				if (!Commands.Util.IsEDContainer(context.CommandContext, partAssemblyDataReference.Container) ||
					!Gui.Util.IsEDContainerEditable(context.CommandContext, partAssemblyDataReference.Container) ||
					(Commands.Util.IsProjectEDContainer(context.CommandContext, partAssemblyDataReference.Container) &&
					 Gui.Operations.EditEngineeringData.IsViewingSlaveEDCell))
				{
					return;
				}

				// Exactly one toolbox entry must be selected, so the loop below runs at most once.
				if (context.View.GetSelection<IToolboxEntry>().Count != 1)
				{
					return;
				}

				foreach (var n in context.View.GetSelection<IToolboxEntry>())
				{
					var tag = n.Tag as Gui.Models.CustomModelTag;
					// An entry without a CustomModelTag aborts the call without removing anything.
					if (tag == null)
					{
						return;
					}

					CustomModelRegistry.Instance().RemoveModel(tag.Model);

					// A full refresh rebuilds the toolbox so the removed model no longer appears.
					Gui.Models.LibraryToolboxModel.Instance(context.Workspace).FullRefresh();
				}
			}
		}

		public void GuiItemCallBack(GuiInformationContext context)
		{
			if (!Gui.Addin.HasInitialized ||
				!Gui.Operations.EditEngineeringData.IsEditingED(context.Workspace) ||
				context.View.Name != "Toolbox")
			{
				context.Visible = context.Enabled = false;
				return;
			}

			DataReference partAssemblyDataReference = null;

			foreach (DataReference dref in context.Workspace.GetView("Data").GetSelection<DataReference>())
			{
				if (partAssemblyDataReference == null && dref.Type == "Material")
				{
					partAssemblyDataReference = dref;
				}
				else
				{
					context.Visible = context.Enabled = false;
					return;
				}
			}

			if (partAssemblyDataReference == null)
			{
				context.Visible = context.Enabled = false;
				return;
			}

			// This uses the query context, whereas Invoke runs the same checks with the command
			// context.
			using (LockHelper.ContainerReadLock(context.QueryContext, partAssemblyDataReference.Container))
			{
				if (!Commands.Util.IsEDContainer(context.QueryContext, partAssemblyDataReference.Container) ||
					!Gui.Util.IsEDContainerEditable(context.QueryContext, partAssemblyDataReference.Container) ||
					(Commands.Util.IsProjectEDContainer(context.QueryContext, partAssemblyDataReference.Container) &&
					 Gui.Operations.EditEngineeringData.IsViewingSlaveEDCell))
				{
					context.Visible = context.Enabled = false;
					return;
				}

				// The bound material is used below: visibility needs it to be non-null.
				IMaterial partAssembly = context.QueryContext.Project.Bind<IMaterial>(partAssemblyDataReference);

				if (context.View.GetSelection<IToolboxEntry>().Count != 1)
				{
					return;
				}

				bool result = false;
				bool forAssembly = false;
				foreach (var n in context.View.GetSelection<IToolboxEntry>())
				{
					var tag = n.Tag as Gui.Models.CustomModelTag;
					if (tag == null)
					{
						// Entries without a CustomModelTag leave forAssembly and result unchanged.
						continue;
					}

					// The entry labelled with Locale.CreateCustomModel() is passed over, so it
					// never makes the item visible.
					if (n.Text != Gui.Locale.CreateCustomModel())
					{
						forAssembly = true;
						// If the master material already defines a property named after this
						// model, result becomes true, which keeps the item visible but disabled.
						result = Commands.Addin.MasterMaterial.GetPropertyByType(tag.Model.ModelName) != null;
					}
				}

				forAssembly = forAssembly && partAssembly != null;

				context.Visible = forAssembly;
				// Enabled needs visibility, a material that is not suppressed for editing, and no
				// master-material property of that name.
				context.Enabled = forAssembly &&
								  !Commands.Util.IsEntitySuppressedForEditing(context.QueryContext, partAssemblyDataReference) &&
								  (result == false);
			}
		}
	}
}
