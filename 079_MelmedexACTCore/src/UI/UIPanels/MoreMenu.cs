/*
 * Builds a small popup menu of icon buttons that closes itself on any click. MoreMenuLayout
 * declares the single "buttons" list; Initialize fetches it from the layout and sets the popup's
 * behaviour. AddActionButton appends styled 24×24 buttons to it. A click first hides the menu and
 * then raises ButtonClicked with the clicked button as sender.
 */
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using System;

namespace Melmedex.ACT.Core.UI.UIPanels
{
    public class MoreMenuLayout : Layout
    {
        [UILayoutComponent(Name = "buttons", WidthType = ComponentLengthType.FitToContent, HeightType = ComponentLengthType.FitToContent)]
        public ComponentListComponentRenderer Buttons { get; set; }
    }

    public class MoreMenu : DialogComponentRenderer
    {
        /// <summary>
        /// Padding, in the list's offset units, around the button list on both axes.
        /// </summary>
        private const int _offsetButtons = 5;

        private ComponentListComponentRenderer _buttons;

        public MoreMenu(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component) :
            base(container, parent, layoutDefinition, definition, component)
        {
            SetLayout(new MoreMenuLayout());
        }

        /// <summary>
        /// Must run after Initialize, which assigns _buttons.
        /// </summary>
        public ButtonComponentRenderer AddActionButton(string name, string imageName, string tooltip = null)
        {
            var button = _buttons.AddComponent<ButtonComponentRenderer>(name);
            button.Image = imageName;
            // An 18×18 image in a 24×24 button leaves 3 units on each side.
            button.SetImageSize(18, 18);
            button.SetSize(24, 24);
            button.BackgroundColor = "#FFFFFF";
            // Keeps the used state the same white, so a clicked button does not stay highlighted.
            button.UsedBackgroundColor = button.BackgroundColor;
            button.Tooltip = tooltip;
            button.AddClassName("buttonBorderHover");
            button.Clicked += OnButtonClicked;

            return button;
        }

        public override void Initialize()
        {
            base.Initialize();
            HeightType = ComponentLengthType.FitToContent;
            WidthType = ComponentLengthType.FitToContent;
            ShowHeader = false;
            Modal = false;
            Resizable = false;
            CloseWhenClickOutside = true;
            Animation = DialogAnimation.Fade;

            // LayoutObject is the MoreMenuLayout set in the constructor, so the cast holds.
            _buttons = ((MoreMenuLayout)LayoutObject).Buttons;
            _buttons.Alignment = ComponentListAlignment.Full;
            _buttons.SetOffset(_offsetButtons, _offsetButtons);
        }

        public event EventHandler ButtonClicked;

        private void OnButtonClicked(object sender, EventArgs e)
        {
            // Hiding before notifying means subscribers see the menu already closed.
            Hide();
            if (ButtonClicked != null)
            {
                ButtonClicked(sender, EventArgs.Empty);
            }
        }
    }
}
