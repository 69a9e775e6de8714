namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    using System;

    /// <summary>
    /// Event arguments for event ExpressionSent.
    /// See <see cref="WatchComponentRenderer.ExpressionSent"/>.
    /// </summary>
    public class ExpressionSentEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the expression.
        /// </summary>
        /// <value>The expression.</value>
        public String Expression { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpressionSentEventArgs"/> class.
        /// </summary>
        public ExpressionSentEventArgs() : base()
        {
        }
    }

    /// <summary>
    /// Event arguments for event ExpressionExecuted.
    /// See <see cref="WatchComponentRenderer.ExpressionExecuted"/>.
    /// </summary>
    public class ExpressionExecutedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the returned value.
        /// </summary>
        /// <value>The returned value.</value>
        public String ReturnedValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpressionExecutedEventArgs"/> class.
        /// </summary>
        /// <param name="returnedValue">The returned value.</param>
        public ExpressionExecutedEventArgs(String returnedValue) : base()
        {
            // The value is stored as given, with no check, so it may be null.
            this.ReturnedValue = returnedValue;
        }
    }
}
