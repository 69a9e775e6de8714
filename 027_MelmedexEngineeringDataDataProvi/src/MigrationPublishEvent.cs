using System;
using System.Runtime;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// Public class to handle publishing of Migration events
    /// </summary>
    /// <remarks>
    /// Use the static handleMigrationMessage event to get messages after Migration occurs
    /// </remarks>
    public static class MigrationPublishEvent
    {
        #region Public Methods

        /// <summary>
        /// Sends the migration message.
        /// </summary>
        /// <param name="messageType">Type of the migration message.</param>
        /// <param name="message">Text of Migration message.</param>
        public static void SendMigrationMessage(Melmedex.Core.Messaging.MessageType messageType, string message)
        {
            StandardMessageEvent msgEvent = new StandardMessageEvent(messageType, "Migration", "EngineeringData", message, null);
            EventManager.FrameworkInstance.PublishAndWait(msgEvent);
        }
        #endregion
        #region MigrationMessage Event
        /// <summary>
        /// handleMigrationMessage event delegate
        /// </summary>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="message">The message.</param>
        public delegate void MigrationMessageHandler(MessageType messageType, string message);
        /// <summary>
        /// Event that is raised when Migration messages are send.
        /// </summary>
        public static event MigrationMessageHandler handleMigrationMessage;
        #endregion MigrationMessage Event

        #region Internal Methods
        /// <summary>
        /// Handles the message.
        /// </summary>
        /// <param name="args">The <see cref="Melmedex.EngineeringData.DataProvider.MigrationMessageEvent"/> instance containing the event data.</param>
        internal static void Message(MigrationMessageEvent args)
        {
            if(handleMigrationMessage != null)
            {
                handleMigrationMessage(args.MessageType, args.Message);
            }
        }

        #endregion

    }
}
