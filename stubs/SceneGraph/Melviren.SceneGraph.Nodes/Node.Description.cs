// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>
    /// A node as text: its type, its plain properties (text, numbers, flags, enum members, number
    /// arrays) and the nodes under it. What the graphics library writes to and reads from files,
    /// and how it hands over the nodes it makes.
    /// </summary>
    public partial class Node
    {
        internal string Describe() { return ToElement().ToString(); }

        private XElement ToElement()
        {
            var element = new XElement("Node", new XAttribute("type", GetType().FullName));
            foreach (PropertyInfo property in PlainProperties(GetType()))
            {
                object value = property.GetValue(this, null);
                if (value != null)
                    element.Add(new XElement("Property", new XAttribute("name", property.Name), Format(value)));
            }
            foreach (Node child in Children)
                element.Add(child.ToElement());
            return element;
        }

        /// <summary>Sets the described properties and attaches the described nodes under this one.</summary>
        internal void LoadDescription(string text) { Load(XElement.Parse(text)); }

        internal static Node FromDescription(string text)
        {
            return Create(XElement.Parse(text));
        }

        private static Node Create(XElement element)
        {
            Type type = typeof(Node).Assembly.GetType((string)element.Attribute("type"), true);
            var node = (Node)Activator.CreateInstance(type);
            node.Load(element);
            return node;
        }

        private void Load(XElement element)
        {
            foreach (XElement item in element.Elements("Property"))
            {
                PropertyInfo property = PlainProperties(GetType()).FirstOrDefault(p => p.Name == (string)item.Attribute("name"));
                if (property != null)
                    property.SetValue(this, Parse(property.PropertyType, item.Value), null);
            }
            foreach (XElement child in element.Elements("Node"))
                Attach(Create(child));
        }

        private static PropertyInfo[] PlainProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && IsPlain(p.PropertyType))
                .ToArray();
        }

        private static bool IsPlain(Type type)
        {
            if (type.IsArray)
                return type.GetElementType().IsPrimitive;
            return type.IsPrimitive || type.IsEnum || type == typeof(string);
        }

        private static string Format(object value)
        {
            var array = value as Array;
            if (array != null)
                return string.Join(" ", array.Cast<object>().Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Parse(Type type, string text)
        {
            if (type.IsArray)
            {
                string[] items = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(Convert.ChangeType(items[i], type.GetElementType(), CultureInfo.InvariantCulture), i);
                return array;
            }
            if (type.IsEnum)
                return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
