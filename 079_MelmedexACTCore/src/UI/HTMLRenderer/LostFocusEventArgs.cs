using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{


    /// <summary>
    /// Event arguments representing the behavior of LostFocus :
    /// Changed : True if the content has changed.
    /// Content : The actual content.
    /// </summary>
    public class LostFocusEventArgs : EventArgs
    {
        /// <summary>
        /// Wether if the content has changed.
        /// </summary>
        public bool Changed { get; private set; }

        /// <summary>
        /// Content.
        /// </summary>
        public string Content { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="changed">Behavior.</param>
        /// <param name="content">Content.</param>
        public LostFocusEventArgs(bool changed, string content)
        {
            Changed = changed;
            Content = content;
        }
    }
}
