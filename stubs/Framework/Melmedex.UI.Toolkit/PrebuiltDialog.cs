// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>The buttons a prebuilt dialog has.</summary>
    public enum DialogButtons
    {
        OK,
        Ok = OK,
        OKCancel,
        Cancel
    }

    /// <summary>A dialog with its own OK (and Cancel) buttons, which are its accept and cancel buttons.</summary>
    public partial class PrebuiltDialog : Dialog
    {
        public PrebuiltDialog(DialogButtons buttons)
        {
            Buttons = buttons;
            // The OK button is one of the dialog's own buttons: a dialog that clears AcceptButton still has it.
            OkButton = new Button { Text = "OK" };
            Controls.Add(OkButton);
            AcceptButton = OkButton;
            if (buttons == DialogButtons.OKCancel)
            {
                CancelButton = new Button();
            }
        }

        protected PrebuiltDialog(DialogButtons buttons, DialogStyle style) : this(buttons)
        {
            Style = style;
        }

        public const DialogStyle DefaultDialogStyle = DialogStyle.Default;

        public DialogButtons Buttons { get; private set; }

        public Button OkButton { get; private set; }
    }
}
