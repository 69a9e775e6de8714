using System;
using Melmedex.ACT.Console.Snippets;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Locale;
using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.Core.UI.UIPanels.Console
{
	/// <summary>
	/// Dialog used to create a new snippet or to update an existing one.
	/// </summary>
	public class SnippetPropertyDialog
	{
		private readonly DialogComponentRenderer _dialogComponent;
		private readonly SimProperty _captionProperty;
		private readonly PropertiesComponentRenderer _captionComponent;
		private readonly HtmlComponentRenderer _valueLabelComponent;
		private readonly EditorComponentRenderer _valueContentComponent;
		private readonly ButtonsComponentRenderer _applyCancelComponent;
		private string _caption;
		private string _value;
		private SnippetNode _snippetNode;
		private SnippetAction _action;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent"></param>
		public SnippetPropertyDialog(PanelComponentRenderer parent)
		{
			_dialogComponent = parent.CreateDialog("SnippetProperties", "Snippet Properties", 500, 500);
			_dialogComponent.SetLayout(UIFactories.GetLayoutDefinitionByName("DefaultSnippetPropertiesLayout"));
			_dialogComponent.Closable = true;
			var captionLabelComponent = _dialogComponent.GetComponent("SnippetCaptionLabel") as HtmlComponentRenderer;
			_captionComponent = _dialogComponent.GetComponent("SnippetCaption") as PropertiesComponentRenderer;
			_valueLabelComponent = _dialogComponent.GetComponent("SnippetValueLabel") as HtmlComponentRenderer;
			_valueContentComponent = _dialogComponent.GetComponent("SnippetValue") as EditorComponentRenderer;
			// The cast results are not null-checked; a layout missing a named component fails on
			// first use here or below.
			_valueContentComponent.ShowLineNumbers = true;
			_applyCancelComponent = _dialogComponent.GetComponent("ApplyCancelProperties") as ButtonsComponentRenderer;
			// The caption property is created once and reused by every Show call; only its Value
			// changes.
			_captionProperty = new SimProperty(((UIRenderer)parent.Container.Renderer).ApplicationContext.ApplicationAPI)
			{
				Name = "Caption",
				Caption = "",
				Control = "Text",
				Value = "",
				StateMessage = "",
				Controller = new AlwaysValidPropertyController()
			};
			_captionComponent.SetProperties(new ISimProperty[] { _captionProperty });
			_captionComponent.OneLineDisplay = false;
			
			_applyCancelComponent.AddButton("Apply", Message.Format("Apply"), ButtonPositionType.Right, true, false);
			_applyCancelComponent.AddButton("Cancel", Message.Format("Cancel"), ButtonPositionType.Right, true, false);
			// Both handlers run for either button, so Apply and Cancel each hide the dialog; this
			// hide is subscribed first and so runs before the apply logic.
			_applyCancelComponent.ButtonClicked += (x, y) => _dialogComponent.Hide();
			// Only the "Apply" button name leads to ApplyProperties; Cancel leaves Caption and
			// Value at their previous values.
			_applyCancelComponent.ButtonClicked += OnPropertiesApplied;
			captionLabelComponent.SetHtmlContent(Message.Format("Caption:"));
			_valueLabelComponent.SetHtmlContent(Message.Format("Value:"));
		}

		/// <summary>
		/// Caption associated with the snippet.
		/// </summary>
		public string Caption
		{
			get { return _caption; }
			set { _caption = value; }
		}

		/// <summary>
		/// Value of the snippet.
		/// </summary>
		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Owner of this snippet if applicable.
		/// </summary>
		public SnippetNode SnippetNode
		{
			get { return _snippetNode; }
		}

		/// <summary>
		/// The reason why this dialog is being used.
		/// </summary>
		public SnippetAction Action
		{
			get { return _action; }
		}

		/// <summary>
		/// Called to indicate this dialog window must be shown.
		/// </summary>
		/// <param name="snippetNode"></param>
		/// <param name="action"></param>
		/// <param name="hideValue"></param>
		/// <param name="caption"></param>
		/// <param name="value"></param>
		public void Show(SnippetNode snippetNode, SnippetAction action, bool hideValue = false, string caption = "", string value = "")
		{
			// Refresh stays suspended while visibility, size and contents change so the panel
			// redraws once; an exception before AllowRefresh leaves it suspended.
			(_dialogComponent.Panel as ComponentRenderer).SuspendRefresh();
			_snippetNode = snippetNode;
			_action = action;
			// Hiding the value editor also shrinks the dialog height from 500 to 135 so only the
			// caption row remains.
			if (hideValue)
			{
				_valueLabelComponent.Hide();
				_valueContentComponent.Hide();
				_dialogComponent.SetDatas("Snippet Properties", 500, 135);
			}
			else
			{
				_valueLabelComponent.Show();
				_valueContentComponent.Show();
				_dialogComponent.SetDatas("Snippet Properties", 500, 500);
			}
			
			// Show resets the editor from its arguments, so omitted caption and value start empty
			// rather than keeping the previous edit.
			_captionProperty.Value = caption;
			// The property value is pushed into the caption component before Refresh so the text
			// box shows the new caption.
			_captionComponent.UpdateData();
			_valueContentComponent.Content = value;
			_captionComponent.Refresh();
			_dialogComponent.Show();
			(_dialogComponent.Panel as ComponentRenderer).AllowRefresh();
		}

		/// <summary>
		/// Apply the contain of the dialog box to the caption and value of this snippet dialog.
		/// </summary>
		public void ApplyProperties()
		{
			// A null or empty caption is rejected.
			if (_captionProperty.Value == null || string.IsNullOrEmpty(_captionProperty.Value.ToString()))
				throw new Exception("Missing caption. Please fill out every fields.");

			_caption = _captionProperty.Value.ToString();
			_value = _valueContentComponent.Content;
		}

		/// <summary>
		/// Raised once when the apply button has been pressed.
		/// </summary>
		public event EventHandler PropertiesApplied;

		/// <summary>
		/// Called when the apply button has been pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="callbackEventArgs"></param>
		protected virtual void OnPropertiesApplied(IComponentRenderer sender,
			ButtonClickedEventArgs callbackEventArgs)
		{
			// With no PropertiesApplied subscriber, Apply does not copy the edited caption and
			// value into Caption and Value.
			if (PropertiesApplied != null && callbackEventArgs.ButtonName == "Apply")
			{
				// A null caption throws here before PropertiesApplied is raised, after the dialog
				// has already been hidden by the earlier handler.
				ApplyProperties();
				PropertiesApplied(sender, new EventArgs());
			}
		}

		/// <summary>
		/// Scope of the source editor.
		/// </summary>
		public ScriptScope ScriptScope
		{
			get { return _valueContentComponent.Scope; }
			set { _valueContentComponent.Scope = value; }
		}

		private class AlwaysValidPropertyController
		{
			public bool isvalid(IUserObject userObject, ISimProperty simProperty)
			{
				return true;
			}
		}
	}

	/// <summary>
	/// Arguments of the snippet selected event.
	/// </summary>
	public class SnippetSelectedEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="caption"></param>
		/// <param name="value"></param>
		public SnippetSelectedEventArgs(string caption, string value)
		{
			Caption = caption;
			Value = value;
		}

		/// <summary>
		/// See <see cref="SnippetNode.Caption"/>.
		/// </summary>
		public string Caption { get; set; }

		/// <summary>
		/// See <see cref="SnippetNode.Value"/>.
		/// </summary>
		public string Value { get; set; }
	}
}
