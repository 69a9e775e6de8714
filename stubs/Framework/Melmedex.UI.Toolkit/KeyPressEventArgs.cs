// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A character typed into a control; a handler that sets Handled keeps it out of the control's text.</summary>
    public partial class KeyPressEventArgs : EventArgs
    {
        public KeyPressEventArgs(char character) { Character = character; }

        public char Character { get; private set; }
        public bool Handled { get; set; }
    }
}
