using System;
using Melmedex.Core.Messaging;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// Message event for sending messages from the Migration.
    /// </summary>
    [Serializable]
    public class MigrationMessageEvent : EventArgs
    {
        #region Fields
        /// <summary>
        /// Immutable payload: message text and type are fixed at construction and only exposed by
        /// getters.
        /// </summary>
        private readonly string _migrationMessage = null;
        private readonly Melmedex.Core.Messaging.MessageType _messageType;
        #endregion

        #region Constructor
        /// <summary>
        /// Migration Message Event args.
        /// </summary>
        /// <param name="messageType">The message type.</param>
        /// <param name="message">The message.<br />
        /// The recommended standard message for already migrated materials is "Already migrated".</param> 
        public MigrationMessageEvent(Melmedex.Core.Messaging.MessageType messageType, string message)
        {
            // The message is stored as given, so a null message stays null for listeners.
            _migrationMessage = message;
            _messageType = messageType;
        }
        #endregion
        #region Situational Methods Handling
        /// <summary>
        /// The Migration message
        /// </summary>
        public string Message
        {
            get
            {
                return _migrationMessage;
            }
        }

        /// <summary>
        /// The Migration message type.
        /// </summary>
        public Melmedex.Core.Messaging.MessageType MessageType
        {
            get
            {
                return _messageType;
            }
        }
        #endregion
    }
}
