/*
 * Renders a buttons component. AddButton creates a ButtonWebObject with its own CallbackWebObject,
 * stores it by name in _buttons and appends it to the ButtonsWebObject data list, so the lookup
 * and the rendered list hold the same objects. Clicks arrive through each callback's Called event
 * and are re-raised as ButtonClicked carrying the button name. SetEnabledFlag and TriggerClick
 * find buttons by name and ignore unknown names.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// A renderer implementation of the IButtonsComponent interface
    /// </summary>
    [UIComponent("buttonsComponent", true)]
    public class ButtonsComponentRenderer : ComponentRenderer, IButtonsComponent
    {
        /// <summary>
        /// A dictionary of button names mapped to their objects
        /// </summary>
        protected Dictionary<string, ButtonWebObject> _buttons = new Dictionary<string, ButtonWebObject>();

        /// <summary>
        /// Create a buttons component
        /// </summary>
        public ButtonsComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
        }

        /// <inheritdoc/>
        protected override DataWebObject InternalCreateData()
        {
            // The ButtonsWebObject constructor creates an empty Buttons list, which is what lets
            // AddButton and ClearButtons use it through _data without a null check.
            return new ButtonsWebObject(_componentWebObject.Name)
            {
            };
        }

        /// <inheritdoc />
        public void AddButton(string name, string caption, ButtonPositionType position = ButtonPositionType.Right, bool enabled = true, bool isDefault = false)
        {
            // The callback carries the button's name, which is how ButtonOnCalled later tells
            // which button was clicked.
            CallbackWebObject callback = new CallbackWebObject(name, _container);
            callback.Called += ButtonOnCalled;
            ButtonWebObject button = new ButtonWebObject()
            {
                Enabled = enabled,
                Default = isDefault,
                Name = name,
                Caption = caption,
                PositionType = position,
                Clicked = callback
            };

            // Dictionary.Add throws on a duplicate name before the list is touched, so a repeated
            // name never reaches the rendered buttons.
            _buttons.Add(name, button);
            (_data as ButtonsWebObject).Buttons.Add(button);
        }

        /// <inheritdoc />
        public void SetEnabledFlag(string buttonName, bool enabled)
        {
            if (_buttons.ContainsKey(buttonName))
            {
                // Skipping an unchanged flag avoids a needless Refresh.
                if (_buttons[buttonName].Enabled == enabled)
                {
                    return;
                }

                _buttons[buttonName].Enabled = enabled;
                // Only this setter refreshes; AddButton, SetMessage and ClearButtons change the
                // data without calling Refresh.
                Refresh();
            }
        }

        /// <inheritdoc />
        public void SetMessage(string message)
        {
            (_data as ButtonsWebObject).Message = message;
        }

        /// <inheritdoc />
        public void ClearButtons()
        {
            _buttons.Clear();
            (_data as ButtonsWebObject).Buttons.Clear();
        }

        /// <inheritdoc />
        public event ButtonClickedEventHandler ButtonClicked;

        private void ButtonOnCalled(CallbackWebObject sender,CallbackEventArgs callbackEventArgs)
        {
            // With no subscribers the null-conditional call does nothing, so clicks are dropped
            // silently.
            ButtonClicked?.Invoke(this, new ButtonClickedEventArgs
            {
                ButtonName = sender.Name
            });
        }

        /// <inheritdoc />
        public void TriggerClick(string buttonName)
        {
            if (!_buttons.ContainsKey(buttonName))
                return;

            // TriggerAction gets one action that sets the button's TriggerClick flag and one that
            // clears it again, both found by the name checked above.
            TriggerAction(() => { _buttons[buttonName].TriggerClick = true; },() => { _buttons[buttonName].TriggerClick = false; });
        }
        /// <summary>
        /// A filter for all buttons components
        /// </summary>
        public static IFilter FiltersAll = new Filter("buttonsComponent", Filter.Prefix.Class, Filter.Hierarchy.Children);

        /// <summary>
        /// A filter for all buttons - from button component and buttons inside a button component
        /// Can be used to set a style on all buttons
        /// </summary>
        public static IFilter FiltersButton = new Filters(FiltersAll,
                                                new Filter("button", Filter.Prefix.Tag, Filter.Hierarchy.Children));                                
    }
}
