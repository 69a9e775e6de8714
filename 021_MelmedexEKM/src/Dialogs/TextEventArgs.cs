using System;

namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Used for communication with LoaderPanel
    /// Currently only for displaying errors in LoaderPanel
    /// </summary>
    public class TextEventArgs : EventArgs
    {
        /// <summary>
        /// Message text carried to a handler, for example an error to display.
        /// </summary>
        public string Text { get; set; }
        public TextEventArgs(string text)
        {
            Text = text;
        }
    }
}
