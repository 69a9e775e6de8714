using System;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// Carries the key code of a key up or key down event raised from the browser.
    /// </summary>
    public class KeyUpDownEventArgs : EventArgs
    {
        /// <summary>
        /// keyboard code
        /// </summary>
        public int KeyCode { get; set; }

        /// <summary>
        /// Cstor
        /// </summary>
        public KeyUpDownEventArgs(int keyCode)
        {
            KeyCode = keyCode;
        }
    }
}
