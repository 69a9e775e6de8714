// Stand-in of the FE Modeler editor's remoting contract Melviren.FEModeler.RemoteItf (outside code), written from its callers.
using System;

namespace Melviren.FEModeler.RemoteItf
{
    public enum MessageType
    {
        Info,
        Warning,
        Error,
        Exception
    }

    [Serializable]
    public class FEModelerMessage
    {
        public FEModelerMessage(MessageType type, string message)
        {
            Type = type;
            Message = message;
        }

        public FEModelerMessage(FEModelerMessage other) : this(other.Type, other.Message) { }

        public MessageType Type { get; private set; }
        public string Message { get; private set; }
    }
}
