/*
 * Defines the JSON message objects exchanged over WebSocket connections. Each object gets a
 * process-wide unique Id when built. WriteToString serializes it with enum names and type hints,
 * and CreateFromMessage rebuilds an object from text, accepting only types the nested binder
 * allows. Send wraps a plain object in a ServiceWebObject envelope naming its service and writes
 * it while holding the connection lock.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using Fleck;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Melmedex.ACT.Core.UI
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WebObject
    {
        /// <summary>
        /// Shared by every WebObject subclass, so numbering continues across types; it is read and
        /// changed only under _lockKey.
        /// </summary>
        private static int _idMax = 0;
        private static object _lockKey = new object();

        /// <summary>
        /// Json.NET calls this after filling the object, so subclasses can finish setup in
        /// OnAfterReceived.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialized(StreamingContext ctx)
        {
            OnAfterReceived();
        }

        [JsonProperty]
        public string Id { get; set; }

        public WebObject() : this("") { }

        public WebObject(string name)
        {
            // The lock keeps two threads from taking the same number. Example: new
            // DataWebObject("about") as the first object built gets Id "about_1", and the next
            // object of any type ends in "_2".
            lock (_lockKey)
            {
                _idMax++;
                Id = name + "_" + _idMax.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        ///  Create a WebObject from a message string.
        /// </summary>
        public static WebObject CreateFromMessage(string message)
        {
            WebObject newObj = null;

            JsonSerializer ser = new JsonSerializer();
            ser.Converters.Add(new StringEnumConverter());
            // Auto reads $type hints from the message so derived types can be restored; the binder
            // below limits which types those hints may name.
            ser.TypeNameHandling = TypeNameHandling.Auto;
            ser.TypeNameAssemblyFormat = FormatterAssemblyStyle.Simple;
            ser.Binder = new WebObjectBinder();

            using (StringReader reader = new StringReader(message))
            using (JsonReader jsonReader = new JsonTextReader(reader))
            {
                // Yields null when the root object is not a WebObject.
                newObj = ser.Deserialize(jsonReader) as WebObject;
            }

            return newObj;
        }

        public virtual void OnAfterReceived()
        {
        }

        public string WriteToString(bool writeAlwaysType = false)
        {
            string s = "";

            JsonSerializer ser = new JsonSerializer();
            ser.Converters.Add(new StringEnumConverter());
            // All writes a type hint on every object; Auto writes one only where the runtime type
            // differs from the declared type.
            ser.TypeNameHandling = writeAlwaysType ? TypeNameHandling.All : TypeNameHandling.Auto;
            ser.TypeNameAssemblyFormat = FormatterAssemblyStyle.Simple;

            using (StringWriter sWriter = new StringWriter())
            using (JsonWriter writer = new JsonTextWriter(sWriter))
            {
                ser.Serialize(writer, this);
                s = sWriter.ToString();
            }

            return s;
        }

        public string Send(WebSubService service, IWebSocketConnection socket)
        {
            // An object that is already an envelope goes out as it is; any other object is wrapped
            // with the sub-service's name.
            ServiceWebObject sObj = null;
            if (this is ServiceWebObject)
            {
                sObj = this as ServiceWebObject;
            }
            else
            {
                sObj = new ServiceWebObject();
                sObj.Service = service.Name;
                sObj.Obj = this;
            }

            string message = sObj.WriteToString();
            // Sends are serialized under the web service's connection lock; a socket that is no
            // longer available is skipped, but the message text is still returned.
            lock (service.WebService.LockConnections)
            {
                if (socket.IsAvailable)
                    socket.Send(message);
            }

            return message;
        }

        public string Send(WebService service, IWebSocketConnection socket)
        {
            // The object must already be a ServiceWebObject envelope, since no wrapping happens
            // here.
            ServiceWebObject sObj = this as ServiceWebObject;

            string message = sObj.WriteToString();
            lock (service.LockConnections)
            {
                if (socket.IsAvailable)
                    socket.Send(message);
            }

            return message;
        }

        public override string ToString()
        {
            return GetType().Name;
        }

        private sealed class WebObjectBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = base.BindToType(assemblyName, typeName);
                if (type == null || !IsAllowed(type))
                    throw new JsonSerializationException("Type '" + typeName + "' is not allowed in a message.");
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by element type. Generics need a definition from this assembly
                // or System.Collections.Generic plus allowed arguments, so List<int> passes but
                // List<Uri> fails.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType)
                {
                    Type def = type.GetGenericTypeDefinition();
                    return (def.Assembly == typeof(WebObject).Assembly || def.Namespace == "System.Collections.Generic")
                        && type.GetGenericArguments().All(IsAllowed);
                }
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(TimeSpan)
                    || type.Assembly == typeof(WebObject).Assembly || typeof(WebObject).IsAssignableFrom(type);
            }
        }
    }


    [JsonObject(MemberSerialization.OptIn)]
    public class DataWebObject : WebObject
    {
        [JsonProperty]
        public string ServiceName { get; set; }
        [JsonProperty]
        public Dictionary<string, string> TranslatedTexts { get; set; }
        [JsonProperty]
        public Dictionary<string, object> Objects { get; set; }
        [JsonProperty]
        public HTMLRenderer.CallbackWebObject GenericCallback { get; set; }

        [JsonProperty]
        public readonly DragAndDropInfoWebObject DragAndDropInfo;
        [JsonProperty]
        public readonly SortInfoWebObject SortInfo;

        public DataWebObject(string name) : base(name)
        {
            // ServiceName starts as the generated Id, such as "about_1", until a caller sets it.
            ServiceName = Id;
            Objects = new Dictionary<string, object>();
            DragAndDropInfo = new DragAndDropInfoWebObject();
            SortInfo = new SortInfoWebObject();
        }
    }

}
