using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.Core.SimData
{
    /// <summary>
    /// What else the property's XML defines: the element, key and value types of list and
    /// dictionary properties, whether it may be a parameter or is one, whether it is saved and
    /// whether changing it asks for an update.
    /// </summary>
    public partial class SimProperty
    {
        public string ElementType { get; set; }
        public string KeyType { get; set; }
        public string ValueType { get; set; }
        public bool Parameterizable { get; set; }
        public bool IsParameter { get; set; }
        public bool Persistent { get; set; }
        public bool NeedUpdate { get; set; }

        private void ReadDefinition(PropertyBase xml)
        {
            ElementType = xml.ElementType;
            KeyType = xml.KeyType;
            ValueType = xml.ValueType;
            Parameterizable = xml.Parameterizable;
            IsParameter = xml.IsParameter;
            Persistent = xml.Persistent;
            NeedUpdate = xml.NeedUpdate;
        }

        private void CopyDefinition(SimProperty other)
        {
            ElementType = other.ElementType;
            KeyType = other.KeyType;
            ValueType = other.ValueType;
            Parameterizable = other.Parameterizable;
            IsParameter = other.IsParameter;
            Persistent = other.Persistent;
            NeedUpdate = other.NeedUpdate;
        }

        /// <summary>
        /// Whether the extension converts the property's values to text itself (value2string).
        /// </summary>
        public bool IsValue2StringCallbackDefined
        {
            get { return Value2StringCallback != null && Value2StringCallback.IsValid; }
        }

        /// <summary>
        /// The text of a value, as the extension's value2string callback writes it.
        /// </summary>
        public string Value2String(object value)
        {
            return Value2StringCallback.Invoke(UserEntity, this, value);
        }

        /// <summary>
        /// The default value becomes the one given (where the XML gives none).
        /// </summary>
        public void UpdateDefaultValue(object value)
        {
            _defaultValue = value;
        }

        private static readonly Dictionary<string, Type> _typesByName = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "string", typeof(string) },
            { "text", typeof(string) },
            { "double", typeof(double) },
            { "float", typeof(double) },
            { "int", typeof(int) },
            { "integer", typeof(int) },
            { "long", typeof(long) },
            { "bool", typeof(bool) },
            { "boolean", typeof(bool) },
            { "quantity", typeof(SimQuantity) },
            { "datareference", typeof(object) },
        };

        /// <summary>
        /// The .NET type of a property type named in an extension's XML; object for any other.
        /// </summary>
        public static Type GetTypeForTypeString(string typeString)
        {
            Type type;
            return typeString != null && _typesByName.TryGetValue(typeString, out type) ? type : typeof(object);
        }
    }
}
