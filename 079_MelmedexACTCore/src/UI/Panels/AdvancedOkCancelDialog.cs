/*
 * Adds OK and Cancel buttons to the dialog's first buttons child during Initialize and routes
 * their clicks to two events. Cancel only hides the dialog, and the hide handler then raises
 * OnCancel. Any other button runs the OK path, which hides first when AutomaticHide is set and
 * flags that hide so it does not count as a cancel, then raises OnOk.
 */
using System;
using System.Windows;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interop;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.Core.UI.Panels
{
    [UIComponent("advancedOkCancelDialog", false)]
    public class AdvancedOkCancelDialog : DialogComponentRenderer
    {
        public bool AutomaticHide { get; set; }
        public ButtonsComponentRenderer ButtonsComponent;
        private EventHandler _onOkDelegate;
        private EventHandler _onCancelDelegate;
        private bool _hiddenByOk;
        public AdvancedOkCancelDialog(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
            XmlDataModel.UI.ComponentDefinition definition, Component component) : base(container, parent, layoutDefinition, definition, component)
        {
            // Defaults to true; when it is false the dialog stays open after OK, and a later Hide
            // called by an OnOk handler still raises OnCancel because the flag is not set.
            AutomaticHide = true;
        }

        public override void Initialize()
        {
            base.Initialize();
            Closable = true;

            // Initialize needs a ButtonsComponentRenderer among the dialog's components;
            // SetEnableOkButton also uses this reference, so it can only be called after
            // Initialize.
            ButtonsComponent = GetFirstComponentOfType<ButtonsComponentRenderer>();
            ButtonsComponent.AddButton("ok", Message.Format("OK"), ButtonPositionType.Left, true, true);
            ButtonsComponent.AddButton("cancel", Message.Format("Cancel"), ButtonPositionType.Left, true, false);
            ButtonsComponent.ButtonClicked += ButtonClicked;
            // Hiding by Cancel or by closing the dialog raises OnCancel; the hide that follows OK
            // when AutomaticHide is on does not.
            OnHide += OnHideCalled;
        }

        private void OnHideCalled(object sender, EventArgs e)
        {
            // The delegates stay null until a handler subscribes, and handlers receive null
            // EventArgs.
            if (_onCancelDelegate != null && !_hiddenByOk)
            {
                _onCancelDelegate(this, null);
            }
            // The flag is cleared after every hide, so a later close by the user counts as a
            // cancel again.
            _hiddenByOk = false;
        }

        public event EventHandler OnOk
        {
            add { _onOkDelegate += value; }
            remove { _onOkDelegate -= value; }
        }

         public event EventHandler OnCancel
        {
            add { _onCancelDelegate += value; }
            remove { _onCancelDelegate -= value; }
        }
        private void OnCancelCalled()
        {
            Hide();
        }

        /// <summary>
        /// With AutomaticHide on, Hide runs first; the hide it causes does not raise OnCancel.
        /// </summary>
        private void OnOkCalled()
        {
            if(AutomaticHide)
            {
                _hiddenByOk = true;
                Hide();
            }
            if (_onOkDelegate != null)
            {
                _onOkDelegate(this, null);
            }

        }

        void ButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs e)
        {
            // Only the exact name "cancel" takes this branch; any other button name goes down the
            // OK path.
            if (e.ButtonName == "cancel")
            {
                OnCancelCalled();
                return;
            }

            OnOkCalled();
            return;
        }
        public void SetEnableOkButton(bool enable)
        {
            ButtonsComponent.SetEnabledFlag("ok", enable);
        }
    }
}
