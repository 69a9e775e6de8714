/*
 * Reflection helpers that fill an object's properties either from a Tag or from an XmlNode.
 * PopulatePropertiesFromDataModel copies the values named by DataModelAttributeMapAttribute from
 * the tag's properties. InitializeFromXmlNode uses GetProperties to index the type's own
 * XmlAttributeAttribute properties by lowercased name, converts each matching XML attribute string
 * into the property's type, and marks it found. It then logs missing mandatory attributes and
 * applies defaults to the other missing ones.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Reflection;

using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.Core.Xml
{
    public static class XmlHelpers
    {
        /// <summary>
        /// A record made per call, pairing a property with its XmlAttributeAttribute. Found is set
        /// while a node is read and checked afterwards.
        /// </summary>
        public class XmlPropertyInfo
        {
            public XmlAttributeAttribute Attribute;
            public PropertyInfo PropertyInfo;
            public bool Found;
        }

        public static void PopulatePropertiesFromDataModel(object obj, Tag tag)
        {
            Type ga_type = obj.GetType();
            Type xmlTagDataModel = tag.GetType();

            var propsWithMapping = ga_type.GetProperties().Where(p => p.GetAttributes<DataModelAttributeMapAttribute>().Any());
            foreach (var prop in propsWithMapping)
            {
                IEnumerable<DataModelAttributeMapAttribute> mappings = prop.GetAttributes<DataModelAttributeMapAttribute>();
                foreach(var mapping in mappings)
                {
                    string propName= mapping.PropertyName;
                    // The mapped name is looked up on the tag's runtime type with the default
                    // public-instance, case-sensitive binding, so a missing property is silently
                    // skipped.
                    var mapProp = xmlTagDataModel.GetProperty(propName);
                    if (mapProp != null)
                    {

                        object val = mapProp.GetValue(tag);

                        // A null source value leaves the target's current value. With several
                        // mappings on one property, each later non-null value overwrites the
                        // earlier one.
                        if (val != null)
                            prop.SetValue(obj, val);
                    }
                }
            }
        }

        public static Dictionary<string, XmlPropertyInfo> GetProperties(Type type)
        {
            Dictionary<string, XmlPropertyInfo> result = new Dictionary<string, XmlPropertyInfo>();

            // Only properties declared directly on the type count, so XmlAttributeAttribute
            // properties inherited from a base class are not read. Two names that are equal after
            // lowercasing make Add throw.
            foreach (PropertyInfo prop in type.GetProperties().Where(p => p.DeclaringType == type))
            {
                XmlAttributeAttribute attribute = prop.GetCustomAttribute<XmlAttributeAttribute>();

                if (attribute != null)
                {
                    XmlPropertyInfo info = new XmlPropertyInfo()
                    {
                        Attribute = attribute,
                        PropertyInfo = prop,
                        Found = false
                    };
                    result.Add(info.Attribute.Name.ToLower(CultureInfo.InvariantCulture), info);
                }

            }
            return result;
        }

        public static void InitializeFromXmlNode(object obj, XmlNode node, bool genErrorOnUnknownAttribute = false, bool genErrorOnUnknownChild = false)
        {
            Type type = obj.GetType();
            // GetProperties builds new XmlPropertyInfo objects, so every Found flag starts false
            // on each call.
            Dictionary<string, XmlPropertyInfo> propertiesInfo = GetProperties(type);

            //Attribute property with XmlAttribute(in the model)
            for (int i = 0, size = node.Attributes == null ? 0 : node.Attributes.Count; i < size; ++i)
            {
                // Read attribute from XML and Update properties of instance
                XmlNode attributeXml = node.Attributes.Item(i);

                //We look for the xml attribute propertyInfo.
                XmlPropertyInfo prop = null;
                // XML attribute names match case-insensitively. Unmatched ones are skipped and are
                // logged only when genErrorOnUnknownAttribute is true.
                propertiesInfo.TryGetValue(attributeXml.Name.ToLower(CultureInfo.InvariantCulture), out prop);
                if (prop == null)
                {
                    //Not found : unknown attribute
                    if (genErrorOnUnknownAttribute)
                        Log.WriteError(Message.Format("Attribute {0} is not valid.", attributeXml.Name));
                    continue;
                }

                // Found is set before conversion. Enums are parsed case-insensitively by member
                // name or number, and other types go through Convert.ChangeType with the invariant
                // culture, so "2.5" becomes 2.5 for a double whatever the machine's locale. A
                // string that can't be converted throws out of this method.
                prop.Found = true;
                //We change the type of the xml attribute string, with the propertyInfo type (enum/string/boolean/...),
                object value = prop.PropertyInfo.PropertyType.IsEnum ? Enum.Parse(prop.PropertyInfo.PropertyType, attributeXml.Value, true) : System.Convert.ChangeType(attributeXml.Value, prop.PropertyInfo.PropertyType, CultureInfo.InvariantCulture);
                //We set the value
                prop.PropertyInfo.SetValue(obj, value, null);
            }


            //Element (XmlNode) property
            for (int i = 0, size = node.ChildNodes.Count; i < size; ++i)
            {
                XmlNode child = node.ChildNodes.Item(i);
                XmlPropertyInfo prop = null;
                propertiesInfo.TryGetValue(child.Name.ToLower(CultureInfo.InvariantCulture), out prop);
                if (prop == null) continue;

                XmlAttributeAttribute propAtt = prop.Attribute;
            }


            // Check mandatory attributes
            foreach (XmlPropertyInfo prop in propertiesInfo.Values)
            {
                if (!prop.Found)
                {
                    // A missing mandatory attribute is only logged; no default is applied to it.
                    if (prop.Attribute.Mandatory)
                    {
                        Log.WriteError(Message.Format("Mandatory attribute {0} is missing.", prop.Attribute.Name));
                    }
                    else if (prop.Attribute != null)
                    {
                        XmlAttributeAttribute attrXml;
                        attrXml = prop.Attribute;
                        // The default is assigned as stored on the attribute, without conversion,
                        // so it must already match the property's type for SetValue to accept it.
                        if (attrXml.DefaultValue != null)
                        {
                            prop.PropertyInfo.SetValue(obj, attrXml.DefaultValue, null);
                        }
                    }

                }
            }
        }
    }

}
