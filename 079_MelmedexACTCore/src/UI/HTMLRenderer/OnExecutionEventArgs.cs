using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Event Argument heritage.
    /// </summary>
    public class OnExecutionEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the given expression text as-is.
        /// </summary>
        public OnExecutionEventArgs(string value)
        {
            Expression = value;
        }

        /// <summary>
        /// Expression.
        /// </summary>
        public string Expression { get; set; }
    }
}
