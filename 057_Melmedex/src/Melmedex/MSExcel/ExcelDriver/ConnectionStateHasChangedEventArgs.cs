namespace Melmedex.MSExcel.ExcelDriver
{
    using System;
    using Melmedex.MSExcel.Generic;

    /// <summary>
    /// The connection state has changed event args.
    /// </summary>
    public class ConnectionStateHasChangedEventArgs : EventArgs
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionStateHasChangedEventArgs"/> class.
        /// </summary>
        /// <param name="version">
        /// The version.
        /// </param>
        /// <param name="oldState">
        /// The old state.
        /// </param>
        /// <param name="newState">
        /// The new state.
        /// </param>
        public ConnectionStateHasChangedEventArgs(string version, enumExcelConnectionState oldState, enumExcelConnectionState newState)
        {
            // The version is stored as given, with no check, and may be null or empty.
            this.Version = version;
            // Both states are carried so handlers can react to the transition itself, not just the
            // state reached.
            this.OldState = oldState;
            this.NewState = newState;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets Version.
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// Gets OldState.
        /// </summary>
        public enumExcelConnectionState OldState { get; private set; }

        /// <summary>
        /// Gets NewState.
        /// </summary>
        public enumExcelConnectionState NewState { get; private set; }
        #endregion
    }
}
