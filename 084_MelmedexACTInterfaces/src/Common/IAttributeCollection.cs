/*
 * A keyed store of untyped attribute values. It offers reads with or without a fallback default, a
 * string-typed read, a name indexer, set, remove, a membership check and the set of keys.
 * IExtension exposes one through its Attributes property.
 */
using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Common
{
    [Published]
    [PublishedApplication("All")]
    public interface IAttributeCollection
    {
        [Published]
        object GetValue(string name, object defaultValue);

        [Published]
        object GetValue(string name);

        [Published]
        string GetStringValue(string name);

        [Published]
        void SetValue(string name, object value);

        [Published]
        bool Remove(string name);

        [Published]
        bool Contains(string name);

        [Published]
        object this[string name] { get; set; }

        [Published]
        ICollection<string> Keys { get; }
    }
}
