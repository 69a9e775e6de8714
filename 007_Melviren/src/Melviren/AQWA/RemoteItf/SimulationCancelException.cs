/*
 * Exception for a cancelled simulation; its serialization constructor and GetObjectData override
 * both leave the serialization info untouched.
 */
using System;
using System.Runtime.Serialization;

namespace Melviren.AQWA.RemoteItf
{
    [Serializable]
    public class SimulationCancelException : Exception
    {
        public SimulationCancelException() : base() { }

        protected SimulationCancelException(SerializationInfo info, StreamingContext context) : base()
        {

        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        { }
    }
}
