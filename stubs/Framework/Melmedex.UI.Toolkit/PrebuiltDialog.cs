// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A dialog with its own row of buttons (OK, Cancel). Before it closes with the answer it is given, it may
    /// keep itself open (its close is interrupted): then it returns no answer. Draws nothing.</summary>
    public partial class PrebuiltDialog : Dialog
    {
        public const DialogStyle DefaultDialogStyle = DialogStyle.Default;

        protected PrebuiltDialog(DialogButtons buttons, DialogStyle style)
        {
            Buttons = buttons;
            Style = style;
        }

        public DialogButtons Buttons { get; private set; }
        public DialogStyle Style { get; private set; }

        public new DialogResult ShowDialog()
        {
            DialogResult result = base.ShowDialog();
            var args = new WindowCloseEventArgs();
            OnBeforeClose(args);
            if (args.InterruptClose) DialogResult = result = DialogResult.None;
            return result;
        }

        protected virtual void OnBeforeClose(WindowCloseEventArgs args) { }
    }

    public enum DialogButtons
    {
        OK,
        Ok = OK,
        OKCancel,
        Cancel
    }

    [Flags]
    public enum DialogStyle
    {
        Default = 0,
        FixedSingle = 1,
        CenterOnParent = 2,
        CalculateSizeToContent = 4
    }
}
