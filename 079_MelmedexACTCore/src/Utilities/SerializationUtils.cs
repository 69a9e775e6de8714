using System.IO;
using System.Xml.Serialization;

namespace Melmedex.ACT.Core.Utilities
{
    /// <summary>
    /// Writes objects to XML text and reads them back (public fields and properties).
    /// </summary>
    public static class SerializationUtils
    {
        public static string Serialize<T>(T obj)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, obj);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Null for an empty text.
        /// </summary>
        public static T Deserialize<T>(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
                return default(T);
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StringReader(data))
                return (T)serializer.Deserialize(reader);
        }
    }
}
