/*
 * Wrapper types that each carry one collection, so it can travel as a message body under both
 * DataContract and protobuf serialization. In each type, DataMember order 0 and protobuf tag 1
 * identify the single Values member. The parameterless constructors let the deserializers create
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Melmedex.ACT.Wcf.ClientServer
{
    [DataContract]
    [ProtoContract]
    public class ListString
    {
        [DataMember(Order = 0)]
        [ProtoMember(1)]
        public List<String> Values { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class ArrayInt
    {
        public ArrayInt() { }

        public ArrayInt(int[] values)
        {
            Values = values;
        }

        [ProtoMember(1)]
        [DataMember(Order = 0)]
        public int[] Values { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class ListInt
    {
        public ListInt() { }

        public ListInt(IEnumerable<int> values)
        {
            Values = values;
        }

        /// <summary>
        /// Declared as IEnumerable, so whatever sequence the caller passes is stored as given.
        /// </summary>
        [ProtoMember(1)]
        [DataMember(Order = 0)]
        public IEnumerable<int> Values { get; set; }
    }

    [DataContract]
    [ProtoContract]
    public class ArrayDouble
    {
        public ArrayDouble() { }

        public ArrayDouble(double[] values)
        {
            Values = values;
        }

        [DataMember(Order = 0)]
        [ProtoMember(1)]
        public double[] Values { get; set; }
    }
}
