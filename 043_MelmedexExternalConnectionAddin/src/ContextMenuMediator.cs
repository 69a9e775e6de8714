using System.Collections.Generic;

using Melmedex.Core.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
namespace Melmedex.ExternalConnectionAddin
{
	/// <summary>
	/// Adds the built GUI operations of an external connection container to the context menu each
	/// time it is shown for that container.
	/// </summary>
	internal class ContextMenuMediator : IEventObserver
	{
		#region IEventObserver Members

		public void Receive(IEvent eventinfo)
		{
			var UIMgrEventInfo = eventinfo as UIContextMenuManagerEvent;
			if (null == UIMgrEventInfo)
				return;

			if (eventinfo.Name == "Context Menu Shown")
			{
				DataContainerReference cont = UIMgrEventInfo.View.GetSingleUISelection<DataContainerReference>();
				// Abort if selection is null or non-matching container type
				if (null == cont ||
						CurrentContext.AsQueryContext.Project.GetContainerType(cont) != "Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer")
					return;
				AddDynamicEntities(cont);
			}
		}

		#region helper methods
		/// <summary>
		/// Adds dynamic Gui to the context menu
		/// </summary>
		public void AddDynamicEntities(DataContainerReference container)
		{
			// Add an operation to the context menu which lists the parameters
			foreach (KeyValuePair<Melmedex.UI.GuiOperation, DataContainerReference> opRep in GuiOperationBuilder.BuiltOperations)
			{
				// Operations built for other containers are skipped; only those built for the
				// selected container are added.
				if (container == opRep.Value)
				{
					// The fallback name and priority are used when the operation type has no
					// matching attributes.
					string name = "CUSTOM";
					float priority = 55f;
					string image = null;
					object[] opAttributes = opRep.Key.GetType().GetCustomAttributes(false);
					foreach (object opAttribute in opAttributes)
					{
						// Attributes are matched by full type name instead of by type.
						string attrType = opAttribute.GetType().FullName;
						if (attrType == "Melmedex.UI.Attributes.GuiOperationAttribute")
						{
							var customAttribute = opAttribute as Melmedex.UI.Attributes.GuiOperationAttribute;
							name = customAttribute.EntryName;
							image = customAttribute.ImageName;
						}
						else if (attrType == "Melmedex.UI.Attributes.ContextMenuEntryAttribute")
						{
							var customAttribute = opAttribute as Melmedex.UI.Attributes.ContextMenuEntryAttribute;
							priority = (float)customAttribute.Priority;
						}
					}
					AddDynamicEntity(MenuEntityType.Operation, name, image, null, priority, null, opRep.Key);
				}
			}
		}
		private void AddDynamicEntity(MenuEntityType mtype, string name, string image, ImageLibrary imageLib, float priority, List<string> location, IGuiOperation op)
		{
			UIManager.Instance.ContextMenuManager.AddDynamicEntity(
				 mtype,              // Operation, subMenu or separator.
				 name,               // NB: this name is not exposed to the scripting environment as an API type so
														 // should be human friendly.
				 true,               // Singleton (one entity for the multiple IUISelection selection) or not.
				 image,              // The image for this entity (operation or sub menu only).
				 imageLib,           // The library containing the image - null = default location.
				 priority,           // The priority of the entity - controls the placement of this entity.
				 location,           // The optional directory/subdirectory path for operations in subMenus.
				 op,                 // Operation reference for operation entity, only.
				 true,               // Visible or not.
				 true                // Enabled or not.
			);
		}
		#endregion
	#endregion // IEventObserver Members
	}
	}
