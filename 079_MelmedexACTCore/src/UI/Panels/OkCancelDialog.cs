/*
 * Wraps a panel dialog laid out by "DefaultOkCancelDialogLayout" with an icon, an HTML message and
 * a row of buttons. The constructor finds the Image, Text and Buttons components from that layout,
 * hides the button row and sets the attention icon. Callers add buttons, set the message and icon
 * type, register one callback with SetCallback, then call Show. Each button click optionally hides
 * the dialog first and then forwards to the callback.
 */
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.Utilities;

namespace Melmedex.ACT.Core.UI.Panels
{
    /// <summary>
    /// Helper around a DialogComponentRenderer rather than a renderer itself; the underlying dialog
    /// is exposed through Dialog.
    /// </summary>
    public class OkCancelDialog
    {
        public enum TypeOkCancelDialog
        {
            Warning,
            Error,
            AttentionRequired,
            Informational
        }

        private readonly DialogComponentRenderer _dialog;
        private readonly ImageComponentRenderer _imageComponent;
        private readonly HtmlComponentRenderer _textComponent;
        private readonly ButtonsComponentRenderer _buttonsComponent;

        public DialogComponentRenderer Dialog
        {
            get
            {
                return _dialog;
            }
        }

        private string _lastClickedButton;
        /// <summary>
        /// Single callback; SetCallback replaces any earlier one instead of adding to it.
        /// </summary>
        private ButtonClickedEventHandler _handler;

        public OkCancelDialog(PanelComponentRenderer parent, string name, string caption, int width = 300, int height = -1)
        {
            _dialog = parent.CreateDialog(name, caption, width, height);

            // A negative height (the default -1) makes the dialog size itself to its content.
            if (height < 0)
            {
                _dialog.HeightType = ComponentLengthType.FitToContent;
            }
            LayoutDefinition layoutDefinition = UIFactories.GetLayoutDefinitionByName("DefaultOkCancelDialogLayout");
            _dialog.SetLayout(layoutDefinition);

            _imageComponent = (ImageComponentRenderer)_dialog.GetComponent("Image");
            _buttonsComponent = (ButtonsComponentRenderer)_dialog.GetComponent("Buttons");
            _textComponent = (HtmlComponentRenderer)_dialog.GetComponent("Text");

            _buttonsComponent.ButtonClicked += ButtonOnCalled;

            // The button row stays hidden until AddButton adds the first button.
            _buttonsComponent.IsVisible = false;

            SetType(TypeOkCancelDialog.AttentionRequired);
            _lastClickedButton = null;
            AutomaticClose = false;
        }

        public bool AutomaticClose { get; set; }

        public void SetOkButton(string caption)
        {
            AddButton("ok", caption);
        }

        public void SetCancelButton(string caption)
        {
            AddButton("cancel", caption);
        }

        /// <summary>
        /// Each call appends a button and shows the row, so even a dialog with only a cancel button
        /// displays it.
        /// </summary>
        public void AddButton(string name, string caption)
        {
            _buttonsComponent.AddButton(name, caption);
            _buttonsComponent.Show(false);
            _buttonsComponent.Refresh();
        }

        public void SetMessage(string message)
        {
            _textComponent.Content = message;
            _textComponent.Refresh();
        }

        /// <summary>
        /// Picks the icon images/&lt;kind&gt;.png; AttentionRequired gives
        /// images/attn_required.png, and a value outside the enum leaves typeStr empty, giving
        /// images/.png.
        /// </summary>
        public void SetType(TypeOkCancelDialog type)
        {
            var typeStr = "";
            switch (type)
            {
                case TypeOkCancelDialog.Warning:
                    typeStr = "warning";
                    break;
                case TypeOkCancelDialog.Error:
                    typeStr = "error";
                    break;
                case TypeOkCancelDialog.AttentionRequired:
                    typeStr = "attn_required";
                    break;
                case TypeOkCancelDialog.Informational:
                    typeStr = "informational";
                    break;
            }

            _imageComponent.Source = "images/" + typeStr + ".png";
            _imageComponent.Center = true;
            _imageComponent.Refresh();
        }

        private void ButtonOnCalled(IComponentRenderer sender, ButtonClickedEventArgs callbackEventArgs)
        {
            // With AutomaticClose on, the dialog is hidden before the callback runs, so the
            // callback may show it again.
            if (AutomaticClose)
            {
                Hide();
            }
            if (_handler != null)
            {
                _handler(sender, callbackEventArgs);
            }
            _lastClickedButton = callbackEventArgs.ButtonName;
        }

        public void SetCallback(ButtonClickedEventHandler handler)
        {
            _handler = handler;
        }

        public void Show()
        {
            _dialog.Show();
        }

        public void Hide()
        {
            _dialog.Hide();
        }
    }
}
