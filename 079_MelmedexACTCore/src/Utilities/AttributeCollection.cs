using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Core.Utilities
{
    /// <summary>
    /// The attributes of a definition or an entity: static ones come from the extension's XML
    /// (an &lt;attributes&gt; tag), dynamic ones are set at run time.
    /// </summary>
    [Serializable]
    public class AttributeCollection : IAttributeCollection, IEnumerable<KeyValuePair<string, object>>
    {
        private Dictionary<string, object> _values = new Dictionary<string, object>();
        private HashSet<string> _staticNames = new HashSet<string>();

        /// <summary>
        /// Completes a collection read from a saved project: one saved before it kept its static
        /// names has them all taken as dynamic.
        /// </summary>
        /// <summary>
        /// The attributes by name, static and dynamic alike.
        /// </summary>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void PostDeserialization()
        {
            if (_values == null)
                _values = new Dictionary<string, object>();
            if (_staticNames == null)
                _staticNames = new HashSet<string>();
        }

        public object GetValue(string name, object defaultValue)
        {
            object value;
            return _values.TryGetValue(name, out value) ? value : defaultValue;
        }

        public object GetValue(string name)
        {
            return GetValue(name, null);
        }

        public string GetStringValue(string name)
        {
            object value = GetValue(name);
            return value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public void SetValue(string name, object value)
        {
            _values[name] = value;
        }

        public bool Remove(string name)
        {
            _staticNames.Remove(name);
            return _values.Remove(name);
        }

        public bool Contains(string name)
        {
            return _values.ContainsKey(name);
        }

        public object this[string name]
        {
            get { return GetValue(name); }
            set { SetValue(name, value); }
        }

        public ICollection<string> Keys
        {
            get { return _values.Keys.ToList(); }
        }

        /// <summary>
        /// Adds the values of the XML attributes tag as static attributes.
        /// </summary>
        public void FillStaticAttributesFromXml(XmlDataModel.Attributes attributes)
        {
            if (attributes == null || attributes.Values == null)
                return;
            foreach (KeyValuePair<string, string> pair in attributes.Values)
            {
                _values[pair.Key] = pair.Value;
                _staticNames.Add(pair.Key);
            }
        }

        /// <summary>
        /// Takes over the attributes that <paramref name="other"/> set at run time.
        /// </summary>
        public void FillDynamicAttributes(AttributeCollection other)
        {
            if (other == null)
                return;
            foreach (KeyValuePair<string, object> pair in other._values)
            {
                if (!other._staticNames.Contains(pair.Key))
                    _values[pair.Key] = pair.Value;
            }
        }

        public AttributeCollection Clone()
        {
            var clone = new AttributeCollection();
            foreach (KeyValuePair<string, object> pair in _values)
                clone._values[pair.Key] = pair.Value;
            clone._staticNames.UnionWith(_staticNames);
            return clone;
        }
    }
}
