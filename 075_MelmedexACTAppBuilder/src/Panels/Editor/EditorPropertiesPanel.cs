/*
 * Shows the edited step's properties as a sortable list with a help button and a toolbar. Dragging
 * a property raises an old and new index path, which is applied to the step's tag model before the
 * list is rebuilt from that model. Dragging a toolbar button onto the list goes through three
 * stages. The button's sort start stores its tool info, and the list's receive handler keeps the
 * drop event and starts entity creation. AddEntityComponent later moves the new property to the
 * drop index and clears that state, which an editor's creation-cancel event also clears.
 * Right-clicking a property opens the context menu for its matching editor entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.AppBuilder.Panels.Layouts;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.AppBuilder.Panels.Editor
{
	[UIComponent]
	class EditorPropertiesPanel : EditorPanel
	{
		public static string ClassName = "idePropertiesPanel";
		public static IFilter FiltersAll = new Core.UI.Style.Filter(ClassName,
			Core.UI.Style.Filter.Prefix.Class, Core.UI.Style.Filter.Hierarchy.Same);

		/// <summary>
		/// Properties list from the layout, created by the layout and only configured here.
		/// </summary>
		PropertiesComponentRenderer _propertiesComp;
		/// <summary>
		/// Tool being dragged from the toolbar; set when the drag starts and cleared by
		/// SortCleanup.
		/// </summary>
		IDEToolInfo _currentToolinfoDragged;
		/// <summary>
		/// Drop event kept between the list receiving a tool and the new entity being added, so
		/// AddEntityComponent can place the entity at the drop index.
		/// </summary>
		SortReceiveEventArgs _sortReceiveEvent;

		public EditorPropertiesPanel(UIContainer container,
			PanelComponentRenderer parent,
			LayoutDefinition layoutDefinition,
			Core.XmlDataModel.UI.ComponentDefinition definition,
			Component component) :
			base(container, parent, layoutDefinition, definition, component)
		{
			ToolImageSize = 25;
			SetLayout(new EditorPropertiesLayout());
		}

		public override void Initialize()
		{
			base.Initialize();

			AddClassName(ClassName);
			var layout = (LayoutObject as EditorPropertiesLayout);
			var title = layout.Title;
			title.Content = "Properties";

			_propertiesComp = layout.Properties;

			_propertiesComp.ForceGroupDisplay = true;
			_propertiesComp.ShowPropertiesNames = true;
			_propertiesComp.ControlsHeight = 24;
			_propertiesComp.GetData().SortInfo.SortCancelWhenReceive = true;
			_propertiesComp.GetData().SortInfo.SortAxis = SortInfoWebObject.AxisType.y;
			// Only elements with the propertyContainer class can be dragged within the list.
			_propertiesComp.SetIsSortable(true, ".propertyContainer", null, false);
			_propertiesComp.SortableUpdated += OnSortableUpdated;
			_propertiesComp.SortableReceived += OnSortableReceived;
			_propertiesComp.RightClicked += OnPropertyRightClick;

			// The tool buttons in InitToolBehavior connect to this class, so they can be dropped
			// onto this list.
			_propertiesComp.AddClassName("IDE_PROPERTIES");
			_propertiesComp.GetData<PropertiesWebObject>().Disabled = true;
			this.EntitiesComponent = _propertiesComp;

			HelpButton = layout.HelpButton;
			HelpButton.SetSize(20, 20);
			HelpButton.SetImageSize(18, 18);

			ToolsComponent.Alignment = Interfaces.UserInterface.Components.ComponentListAlignment.Right;
			ToolsComponent.SetOffset(10, 10);
		}

		protected override void InitToolBehavior(ButtonComponentRenderer button, IDEToolInfo toolInfo, bool firstTime)
		{
			if (firstTime)
			{
				// Sets up the drag from a tool button to the properties list only when the button
				// is first created, so the start handler is attached once.
				button.SetIsSortable(true, null, ".IDE_PROPERTIES", true);
				button.GetData().SortInfo.SortCancelWhenReceive = true;
				button.SortableStarted += ToolOnSortableStart;
			}
		}

		/// <summary>
		/// Builds the chain of groups from the clicked property up to the group just below the
		/// root. It then walks down the step's tag model by name, pairing each tag with the editor
		/// entity whose CXmlTag holds it. For example, property b inside root group g pushes b and
		/// then g. Popping g finds g among the step's properties and descends into its children,
		/// and popping b leaves prope as b's entity. First throws when a name or tag has no match.
		/// </summary>
		void OnPropertyRightClick(object sender, EventArgs eventArgs)
		{
			//Retrieve all parents groups but the toppest one
			var prop = (sender as SimProperty);
			var parenting = new Stack<ISimProperty>();
			parenting.Push(prop);
			while ((parenting.Peek().ParentPropertyGroup != null) &&
				(!(parenting.Peek().ParentPropertyGroup is SimRootPropertyGroup)))
			{
				var group = parenting.Peek().ParentPropertyGroup;
				parenting.Push(group);
			}
			var editor = IDEEditor as StepPropertiesEditor;
			var selectedStep = editor.SourceEntity;
			IDEEntity prope = null;
			IEnumerable<PropertyBase> currentProperties = selectedStep.Tag.Properties;
			while (parenting.Count > 0)
			{
				var currentName = parenting.Pop().Name;
				var currentTag = currentProperties.First(p => p.Name == currentName);
				if (currentTag is PropertyGroup)
					currentProperties = (currentTag as PropertyGroup).Properties;
				prope = editor.Entities.First(e => e.HasComponent<Components.CXmlTag>() &&
						e.GetComponent<Components.CXmlTag>().Tag == currentTag);

			}
			OpenIDEContextMenu(prope, Container.LastMouseX, Container.LastMouseY);
		}

		void ToolOnSortableStart(object sender, SortStartEventArgs e)
		{
			//we store the toolInfo to be dragged at creation in Editor
			_currentToolinfoDragged = (sender as ButtonComponentRenderer).Tag as IDEToolInfo;
		}

		void OnSortableReceived(object sender, SortReceiveEventArgs e)
		{
			//the toolInfo dragged is in _currentToolinfoDragged variable
			if (_currentToolinfoDragged == null)
				return;
			_sortReceiveEvent = e;
			_currentToolinfoDragged.GettingProperties += HideParentProp;
			StartCreateEntity(_currentToolinfoDragged);
		}

		void HideParentProp(object sender, IDEToolGetPropertiesEventArgs e)
		{
			// Hides the new entity's parent property when it has one, because the drop index in
			// AddEntityComponent decides placement.
			var propParent = e.Properties.Get("parent") as Core.LightPropertyGroup;
			if (propParent != null)
				(propParent as Core.LightProperty).Visible = false;
		}

		/// <summary>
		/// Each index list is a path: every entry but the last picks a group at that level, and the
		/// last entry picks the property. For example, old path [2, 0] removes the first child of
		/// the root's third property. The removal happens before the insertion, so the new path is
		/// read against the model with the property already taken out.
		/// </summary>
		void ChangePropertyPosition(IEnumerable<int> enumOldIndex, IEnumerable<int> enumNewIndex)
		{
			var editor = (IDEEditor as StepPropertiesEditor);
			var step = editor.SourceEntity.Tag;

			//Get properties out
			var prop = step.Properties;
			var listProperties = prop;
			PropertyBase moved = null;
			var listOldIndex = enumOldIndex.ToList();
			for (int i = 0; i < listOldIndex.Count(); i++)
			{
				int oldIndex = listOldIndex[i];
				// Here -1 at any depth stands for the last item at that level.
				if (oldIndex == -1) // -1 indicate drop at end
					oldIndex = listProperties.Count - 1;
				if (i < (listOldIndex.Count() - 1))
					listProperties = (listProperties[oldIndex] as PropertyGroup).Properties;
				else
				{
					moved = listProperties[oldIndex];
					moved.RemoveFromDataModel();
					break;
				}
			}


			//set properties In
			Tag tagParent = step;
			listProperties = prop;

			var listNewIndex = enumNewIndex.ToList();
			for (int i = 0; i < listNewIndex.Count(); i++)
			{
				int newIndex = listNewIndex[i];
				// On the new path, -1 is replaced only at group levels. In the last position it is
				// passed on to AddToTagAsChildren as it is.
				if (newIndex == -1 && i < (listNewIndex.Count() - 1)) // -1 indicate drop at end
					newIndex = listProperties.Count - 1;
				if (i < (listNewIndex.Count() - 1))
				{
					tagParent = listProperties[newIndex];
					listProperties = (tagParent as PropertyGroup).Properties;
				}
				else
				{
					// An index past the end of the target list is turned into -1 as well.
					if (newIndex > listProperties.Count)
						newIndex = -1;
					moved.AddToTagAsChildren(tagParent, null, newIndex);
					break;
				}
			}
			// Names are updated and the view is rebuilt from the changed model before the step is
			// notified.
			editor.UpdatePropertiesNames();
			UpdatePropertiesView();
			//notify the step
			IDEEditor.SourceIEntity.NotifyChange();
		}

		void OnSortableUpdated(object sender, SortChangeEventArgs e)
		{
			ChangePropertyPosition(e.OldIndex, e.NewIndex);
		}

		void UpdatePropertiesView()
		{
			var editor = (IDEEditor as StepPropertiesEditor);
			var step = editor.SourceEntity.Tag;
			// This is the only way I found to extract all descendant and visible properties
			// Create a SimRootPropertyGroup, ReadDataModel add all children of step, including visibility
			// to false for children not shown
			var rootPropertyGroup = new SimRootPropertyGroup(
				(Container.Renderer as UIRenderer).ApplicationContext.ApplicationAPI,
				null, null);
			// Reading the step into a fresh root group gives a display copy with every descendant,
			// so the changes below do not touch the step's tag.
			rootPropertyGroup.ReadDataModel(step);
			var collecOfVisibleProps = rootPropertyGroup.Properties;
			var allVisibleProps = collecOfVisibleProps.AllDescendants.Cast<SimProperty>().ToList();

			// Groups that show only their active child are switched to show all children with a
			// plain text control, so every property can be dragged.
			var selectablesGroups = allVisibleProps.OfType<SimPropertyGroup>().Where(p => p.Display == PropertyDisplayEnum.OnlyActive);
			foreach (var grp in selectablesGroups)
			{
				grp.Display = PropertyDisplayEnum.Children;
				grp.Control = "text"; //hide input
			}

			// Every property is made visible first, then groups marked Hidden are hidden again;
			// the reverse order would unhide them.
			foreach (SimProperty prop in allVisibleProps)
			{
				prop.SetVisibleOn(null);
				prop.Visible = true;
			}

			var hidden = allVisibleProps.OfType<SimPropertyGroup>().Where(pg => pg.Display == PropertyDisplayEnum.Hidden);
			foreach (var h in hidden)
				h.Visible = false;

			_propertiesComp.SetProperties(collecOfVisibleProps);

			_propertiesComp.Refresh();
		}


		/// <summary>
		/// Unsubscribes from the previous editor before switching. UpdatePropertiesView reads
		/// IDEEditor, so it has to run after base.SetEditor.
		/// </summary>
		public override void SetEditor(IIDEEditor editor)
		{
			if (IDEEditor != null)
				IDEEditor.CreateEntityCanceled -= CreateEntityCanceled;
			base.SetEditor(editor);
			UpdatePropertiesView();
			editor.CreateEntityCanceled += CreateEntityCanceled;
		}

		void CreateEntityCanceled(object sender, ToolInfoEventArgs e)
		{
			SortCleanup();
		}

		void SortCleanup()
		{
			if (_currentToolinfoDragged != null)
			{
				_currentToolinfoDragged.GettingProperties -= HideParentProp;
				_currentToolinfoDragged = null;
			}
			_sortReceiveEvent = null;
		}

		/// <summary>
		/// The panel has no component per entity and always returns null. An entity added during
		/// init changes nothing. A normal add either rebuilds the list, or, after a tool drop,
		/// moves the root's last property to the drop index.
		/// </summary>
		protected override ComponentRenderer AddEntityComponent(IDEEntity entity, bool init)
		{
			if (init)
				return null;
			if (_sortReceiveEvent == null)
				UpdatePropertiesView();
			else
				ChangePropertyPosition( new List<int> { -1 }, _sortReceiveEvent.NextIndex);
			SortCleanup();
			return null;
		}

		protected override void OnEntityModified(object sender, EntityEventArgs e)
		{
			UpdatePropertiesView();
		}

		protected override void RemoveEntityComponent(IDEEntity entity)
		{
			UpdatePropertiesView();
		}

		protected override void ClearEntities()
		{
			// Clearing empties the list without touching the step's model.
			_propertiesComp.SetProperties(null);
		}
	}
}
