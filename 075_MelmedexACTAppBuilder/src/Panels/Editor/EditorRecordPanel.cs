/*
 * Shows a record editor's journal entities as a vertical list of HTML buttons, with one start
 * button that stops, starts or clears the callback depending on editor state. Command, output and
 * parameter entities each get a button named with buttonNamePrefix and a running counter. A
 * parameter's button is later found again by rebuilding that name from the entity's position in
 * the editor. Record start and stop events refresh the start button and turn code editing in the
 * parent callbacks panel off while recording. Modified handlers on parameter entities are tracked
 * so they can be detached when the editor changes or the list is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.AppBuilder.Editors;
using Melmedex.ACT.AppBuilder.Panels.Layouts;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Interfaces = Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.AppBuilder.Entities;
using SimData = Melmedex.ACT.Core.SimData;
using XmlDataModel = Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.AppBuilder.Panels.Editor
{
	[UIComponent]
	class EditorRecordPanel : EditorPanel
	{
		const string buttonNamePrefix = "journalButton_";

		RecordEditor _recordEditor;

		public static string ClassName = "ideEditorRecordPanel";

		public static IFilter FiltersAll = new Filter(ClassName,
			Filter.Prefix.Class, Filter.Hierarchy.Same);
		ComponentListComponentRenderer _buttons;
		HtmlComponentRenderer _startButton;
		/// <summary>
		/// Next button number, raised only when a command, output or parameter entity gets a
		/// button.
		/// </summary>
		int _buttonIndex;
		/// <summary>
		/// Parameter entities whose Modified event this panel is subscribed to.
		/// </summary>
		List<JournalParameterEntity> _parameterEntities = new List<JournalParameterEntity>();

		void ReleaseParameterEntities()
		{
			foreach (var entity in _parameterEntities)
				entity.Modified -= OnParameterModified;
			_parameterEntities.Clear();
		}

		public EditorRecordPanel(UIContainer container,
			PanelComponentRenderer parent,
			LayoutDefinition layoutDefinition,
			Core.XmlDataModel.UI.ComponentDefinition definition,
			Component component) :
			base(container, parent, layoutDefinition, definition, component)
		{
			SetLayout(new EditorRecordLayout());
		}

		public override void Initialize()
		{
			base.Initialize();

			AddClassName(ClassName);
			var layout = (LayoutObject as EditorRecordLayout);

			_startButton = layout.StartButton;
			_startButton.Clicked += StartButtonClicked;
			_startButton.AddClassName("journalEntity");
            _startButton.AddClassName("startButton");

			_buttons = layout.Entities;
			//we define offsets to be able to resize them
			_buttons.LeftOffset = _buttons.RightOffset = _buttons.TopOffset = _buttons.BottomOffset = 0;

			_buttons.Alignment = Interfaces.UserInterface.Components.ComponentListAlignment.VerticalLeft;
			_buttons.SetOffset(0, 10);
		}

		/// <summary>
		/// Init adds through AddComponent at position -1, any other add through QKAddComponent.
		/// Every button takes 80 percent of the list width.
		/// </summary>
		HtmlComponentRenderer AddButton(string name, string caption, bool init)
		{
			HtmlComponentRenderer comp;
			if (init)
				comp = _buttons.AddComponent<HtmlComponentRenderer>(name, -1);
			else
				comp = _buttons.QKAddComponent<HtmlComponentRenderer>(name);
			comp.Content = "<center>" + caption + "</center>";
			comp.WidthType = Interfaces.UserInterface.ComponentLengthType.Percentage;
			comp.Width = 80;
			comp.AddClassName("journalEntity");
			return comp;
		}

		void UpdateParameterButton(HtmlComponentRenderer button, bool modified)
		{
			if (modified)
				button.AddClassName("activated");
			else
				button.RemoveClassName("activated");
		}

		/// <summary>
		/// The caption and the activated class both follow outputEntity.Activated, so this is
		/// called again after each toggle.
		/// </summary>
		void UpdateOutputButton(HtmlComponentRenderer button, JournalOutputEntity outputEntity)
		{
			string caption;
			if (outputEntity.Activated)
			{
				caption = outputEntity.Name + " is active";
				button.AddClassName("activated");
			}
			else
			{
				caption =  outputEntity.Name + " is not active";
				button.RemoveClassName("activated");
			}
			button.Content = "<center>" + caption + "</center>";
		}

		/// <summary>
		/// Runs on both record start and record stop and reads IsRecording afresh instead of
		/// assuming which event fired.
		/// </summary>
		public void RecordStateChange(object sender, EventArgs eventArgs)
		{
			UpdateStartButton();
			var editor = (IDEEditor as RecordEditor);
			GetParentOfType<EditorCallbacksPanel>().SetCodeEnable(!editor.IsRecording);
		}

		public override void SetEditor(IIDEEditor editor)
		{
			ReleaseParameterEntities();
			// The counter restarts with each editor (base.SetEditor's InitEntities calls
			// ClearEntities), so names line up with entity positions, starting at journalButton_0.
			base.SetEditor(editor);
			// UpdateStartButton reads IDEEditor, so it runs only after base.SetEditor. The
			// explicit cast below throws if the editor is not a RecordEditor.
			UpdateStartButton();
			if (_recordEditor != null)
			{
				_recordEditor.RecordStarted -= RecordStateChange;
				_recordEditor.RecordStoped -= RecordStateChange;
			}
			_recordEditor = (RecordEditor)editor;
			_recordEditor.RecordStarted += RecordStateChange;
			_recordEditor.RecordStoped += RecordStateChange;
		}
		
		/// <summary>
		/// The three branches match the three labels that UpdateStartButton sets.
		/// </summary>
		void StartButtonClicked(object sender, EventArgs eventArgs)
		{
			var editor = (IDEEditor as RecordEditor);
			if (editor.IsRecording)
				editor.StopRecording();
			else if (editor.CanRecord()) //to be recorded
				editor.StartRecording();
			else
				GetParentOfType<EditorCallbacksPanel>().OnResetCallbackClicked(null, null);
		}

		void UpdateStartButton()
		{
			var editor = (IDEEditor as RecordEditor);
			if (editor.IsRecording)
			{
				_startButton.Content = "<center>Stop</center>";
				_startButton.AddClassName("stop");
				_startButton.RemoveClassName("start");
			}
			else if (editor.CanRecord())
			{
				_startButton.Content = "<center>Start</center>";
				_startButton.AddClassName("start");
				_startButton.RemoveClassName("stop");
			}
			else
			{
				_startButton.Content = "<center>Clear Callback</center>";
				_startButton.RemoveClassName("stop");
				_startButton.RemoveClassName("start");
			}
		}

		protected override ComponentRenderer AddEntityComponent(IDEEntity entity, bool init)
		{
			// Refresh is suspended while a button is built and restored before returning. Entities
			// of any other type get no button, consume no counter value and return null.
			SuspendRefresh();
			//ugly code but no way to made it generically
			var commandEntity = entity as JournalCommandEntity;
			var outputEntity = entity as JournalOutputEntity;
			var parameterEntity = entity as JournalParameterEntity;
			ComponentRenderer returnedComp = null;

			if (commandEntity != null)
			{
				var comp = AddButton(buttonNamePrefix + (_buttonIndex++), commandEntity.Name, init);
				comp.AddClassName("commandEntity");
				returnedComp = comp;
			}
			else if (outputEntity != null)
			{
				var comp = AddButton(buttonNamePrefix + (_buttonIndex++), "", init); //later
				UpdateOutputButton(comp, outputEntity);
				comp.AddClassName("outputEntity");
				// The closure captures this button and entity, so each output button toggles only
				// its own entity.
				comp.Clicked += delegate(object sender, EventArgs args)
				{
					outputEntity.Activated = !outputEntity.Activated;
					UpdateOutputButton(comp, outputEntity);
				};
				returnedComp = comp;
			}
			else if(parameterEntity != null)
			{
				parameterEntity.Modified += OnParameterModified;
				_parameterEntities.Add(parameterEntity);
				var comp = AddButton(buttonNamePrefix + (_buttonIndex++), parameterEntity.Name, init);
				UpdateParameterButton(comp, parameterEntity.IsModified());
				comp.AddClassName("parameterEntity");
				entity.NameChanged += delegate(object sender, EntityEventArgs args)
				{
					comp.Content = "<center>" + ((IDEEntity)sender).Name + "</center>";
					UpdateParameterButton(comp, parameterEntity.IsModified());
				};
				// The tag lets OnButtonClick get the entity back from the sender, and both left
				// and right clicks open the edit dialog.
				comp.Tag = parameterEntity;
				comp.Clicked += OnButtonClick;
				comp.RightClicked += OnButtonClick;
				comp.AddClassName("parameterEntity");
				returnedComp = comp;
			}
			AllowRefresh();
			return returnedComp;
		}

		void OnButtonClick(object sender, EventArgs eventArgs)
		{
			var moreMenu = IDEPanel.IDEMoreMenu;
			moreMenu.SetEntity(IDEEditor, ((sender as ComponentRenderer).Tag as IDEEntity));
			if (moreMenu.EditIsEnable)
				moreMenu.OpenEditDialog();
		}

		void OnParameterModified(object sender, EventArgs e)
		{
			var parameterEntity = (sender as JournalParameterEntity);
			// Rebuilds the button name from the entity's position. A parameter at position 3 maps
			// to journalButton_3, which matches only when every earlier entity consumed one
			// counter value.
			int index = IDEEditor.Entities.ToList().IndexOf(parameterEntity);
			var button = (_buttons.GetComponent(buttonNamePrefix + index) as HtmlComponentRenderer);
			UpdateParameterButton(button, parameterEntity.IsModified());
		}

		protected override void RemoveEntityComponent(IDEEntity entity)
		{
			var parameterEntity = entity as JournalParameterEntity;
			// The handler is removed only if the entity was tracked, so an untracked or already
			// removed entity is left alone.
			if (parameterEntity != null && _parameterEntities.Remove(parameterEntity))
				parameterEntity.Modified -= OnParameterModified;
		}

		protected override void ClearEntities()
		{
			// After clearing, the counter restarts so the next buttons line up with entity
			// positions again.
			ReleaseParameterEntities();
			_buttonIndex = 0;
			_buttons.ClearComponents(true);
			_buttons.Refresh();
		}
	}
}
