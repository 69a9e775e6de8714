/*
 * Accumulates state messages for a property, joining their texts line by line and keeping the type
 * with the largest enum value.
 */
using Melmedex.ACT.Interfaces.Common;
using System;

namespace Melmedex.ACT.Core
{
    public class PropertyStateMessage
    {
        public PropertyStateMessage(String msg, StateMessageTypes type = StateMessageTypes.Information)
        {
            Message = msg;
            MessageType = type;
        }

        public String Message
        {
            get; set;
        }

        public StateMessageTypes MessageType
        {
            get; set;
        }

        public Boolean IsEmpty
        {
            get
            {
                return String.IsNullOrEmpty(Message);
            }
        }

        /// <summary>
        /// The first message sets the type outright. Later messages are appended after a newline
        /// and raise MessageType only when type has a larger underlying value.
        /// </summary>
        public void AddMessage(StateMessageTypes type, String message)
        {
            if (IsEmpty)
            {
                MessageType = type;
                Message = message;
                return;
            }
            
            if (type > MessageType)
                MessageType = type;

            Message += Environment.NewLine + message;
        }
    }
}
