// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    public partial class TextBox
    {
        /// <summary>The user has finished the text (left the box or pressed return).</summary>
        public event EventHandler<TextBoxTextFinalizedEventArgs> TextFinalized;
    }

    public class TextBoxTextFinalizedEventArgs : EventArgs
    {
        public TextBoxTextFinalizedEventArgs(string text) { Text = text; }

        public string Text { get; private set; }
    }
}
