/*
 * Opt-in serialized data object whose only addition is a MessageType enum with the single value
 * None.
 */
using Newtonsoft.Json;
using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class DebuggerWebObject : DataWebObject
    {
        public enum MessageType
        {
            None = 0
        }

        public DebuggerWebObject(String name) : base(name) 
        {
        }
    }
}
