// Stand-in of the native engine's parameter attributes (see Engine.cs): a parameter's attributes by their ID (017 names
// one after the model whose custom properties it holds), each with its named values (integer, double or text).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.DesignXplorer.ParameterManager;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    /// <summary>The attributes of a parameter: its values "attribute/value" grouped by attribute.</summary>
    [Serializable]
    public class AttributeCollection : IAttributeCollectionItf
    {
        private readonly List<ParameterAttribute> _attributes;

        internal AttributeCollection(IEnumerable<ParameterAttribute> attributes) { _attributes = attributes.ToList(); }

        internal static AttributeCollection Of(IReadOnlyDictionary<string, object> values) =>
            new AttributeCollection(values.GroupBy(v => v.Key.Substring(0, v.Key.IndexOf('/')))
                .Select(g => new ParameterAttribute(g.Key, g.Select(v => new AttributeValue(v.Key.Substring(v.Key.IndexOf('/') + 1), v.Value)))));

        public IAttributeItf this[object vt_Idx0BasedOrID] => Item(_attributes, vt_Idx0BasedOrID, a => a.ID);
        public int Count => _attributes.Count;
        public IAttributeItf AddAttribute() => throw Unused();
        public void Clear() => throw Unused();
        public void Remove(object vt_Idx0BasedOrID) => throw Unused();
        /// <summary>The attributes of that ID (or, inverse, the others).</summary>
        public IAttributeCollectionItf Filter(FilterFlags flags, string bsSearchString, bool vbInverse) =>
            new AttributeCollection(_attributes.Where(a => (a.ID == bsSearchString) != vbInverse));
    }

    [Serializable]
    public class ParameterAttribute : IAttributeItf
    {
        private readonly List<AttributeValue> _values;

        internal ParameterAttribute(string id, IEnumerable<AttributeValue> values)
        {
            ID = id;
            Name = id;
            _values = values.ToList();
        }

        public string ID { get; }
        public string Name { get; set; }
        public int Count => _values.Count;
        public IAttributeItf Parent => null;
        public IAttributeTemplateItf AttributeTemplate => throw Unused();
        public void CommitTemplate() => throw Unused();
        public void CopyTo(IAttributeItf pEmptyAttributeTo) => throw Unused();
        public IAttributeValueItf get_AttributeValue(object vtIndex0BasedOrValueName) => Item(_values, vtIndex0BasedOrValueName, v => v.Name);
    }

    /// <summary>A named value of an attribute; its container gives it as its type's interface.</summary>
    [Serializable]
    public class AttributeValue : IAttributeValueItf, IDoubleTypeItf, IIntegerTypeItf, IStringTypeItf
    {
        internal AttributeValue(string name, object value)
        {
            Name = name;
            AttributeValueType = value is int ? Types.eIntegerType : value is double ? Types.eDoubleType : Types.eStringType;
            DoubleValue = value is double d ? d : 0;
            IntegerValue = value is int i ? i : 0;
            StringValue = value as string;
        }

        public string Name { get; set; }
        public Types AttributeValueType { get; }
        public object ValueContainer => this;
        public double DoubleValue { get; set; }
        public int IntegerValue { get; set; }
        public string StringValue { get; set; }
    }
}
