// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Framework;

namespace Melmedex.Core.Persistence.Commands
{
    /// <summary>
    /// The project's containers and their data objects in the project file (its element "Contents"). Each object is
    /// written with its data (Members) and the data pairs it adds (AugmentPersistedData), as a graph: an object met again
    /// is a reference to where it was first written; a container is written as its name, the project as itself; delegates
    /// (event handlers), the session, add-ins, remoting objects and objects of the runtime's and scripting engine's own
    /// assemblies that are not serializable are not written; a container writes its own data (its Save) and is listed with
    /// what it has not yet taken up from upstream (its pending refresh). Opening the file
    /// makes each container again through the add-in that owns its type (the add-in class named before ':'; one no add-in
    /// makes, as the class it was saved as), under its saved reference, and its objects by their (name, container) constructors, their saved fields read over what the
    /// constructors set; then each container is loaded (the owner's OnContainerLoad, then the container's Load, in
    /// which each of its objects takes back its data pairs: ProcessAugmentedPersistedData).
    /// </summary>
    internal sealed class ProjectContents
    {
        private readonly Project project;
        private readonly Dictionary<object, int> ids = new Dictionary<object, int>(new SameObject());
        private readonly Dictionary<int, object> objects = new Dictionary<int, object>();

        private ProjectContents(Project project) { this.project = project; }

        internal static void Write(IFullContext context, XmlElement root)
        {
            Project project = context.Project;
            var persistence = new PersistenceContext(project) { CommandContext = context };
            var contents = new ProjectContents(project);
            XmlElement element = Append(root, "Contents");
            var written = new List<KeyValuePair<XmlElement, DataObject>>();
            // Every object has its number before any is written: a field naming an object of any container refers to it.
            foreach (DataContainerReference reference in project.GetContainers())
            {
                IDataContainer container = project.GetContainerObject(reference, (string)null);
                XmlElement listed = Append(element, "Container");
                listed.SetAttribute("name", reference.Name);
                if (reference.BaseName != null) listed.SetAttribute("base", reference.BaseName);
                listed.SetAttribute("type", container.Type);
                listed.SetAttribute("class", container.GetType().AssemblyQualifiedName);
                string staticId = project.StaticIdOf(reference);
                if (staticId != null) listed.SetAttribute("static", staticId);
                // What the container has not yet taken up from upstream: the first refresh after an open takes it up.
                listed.SetAttribute("pending", string.Join(" ", project.PendingRefresh(reference)));
                DataObjectContainer held = container as DataObjectContainer;
                if (held == null) continue;
                // The container's own data (its Save), read back by its Load.
                held.Save(new Migration.XmlStorageObject(Append(listed, "Storage")), persistence);
                foreach (DataObject data in held.GetAllDataObjects())
                {
                    XmlElement item = Append(listed, "Object");
                    item.SetAttribute("type", data.GetType().AssemblyQualifiedName);
                    item.SetAttribute("id", contents.Number(data).ToString(CultureInfo.InvariantCulture));
                    written.Add(new KeyValuePair<XmlElement, DataObject>(item, data));
                }
            }
            foreach (var item in written)
            {
                contents.WriteFields(item.Key, item.Value);
                // An object adds its own data pairs to what is persisted of it (its AugmentPersistedData).
                var pairs = new Dictionary<string, object>();
                item.Value.AugmentPersistedData(pairs, context);
                if (pairs.Count > 0) contents.WriteValue(Append(item.Key, "augmented"), pairs);
            }
        }

        /// <summary>Opens the project file's containers: for each, its owner add-in's OnContainerLoad, then the container's Load;
        /// then an add-in whose saved version is older than its own migrates the project's data.</summary>
        internal static void Load(IFullContext context, XmlDocument document)
        {
            var persistence = new PersistenceContext(context.Project) { CommandContext = context };
            List<XmlElement> listed = document.DocumentElement["Contents"] == null ? new List<XmlElement>()
                : document.DocumentElement["Contents"].ChildNodes.OfType<XmlElement>().ToList();
            // Each container is loaded once all are made: its owner's OnContainerLoad runs just before the container's Load
            // (017: "called just before container's Load method"), in which its objects take back their data pairs.
            foreach (var restored in Read(context.Project, document.DocumentElement))
            {
                IDataContainer container = context.Project.GetContainerObject(restored.Key, (string)null);
                if (restored.Value != null) restored.Value.OnContainerLoad(container, restored.Key, persistence);
                DataObjectContainer held = container as DataObjectContainer;
                XmlElement storage = listed.Where(l => l.GetAttribute("name") == restored.Key.Name).Select(l => l["Storage"]).FirstOrDefault();
                if (held != null) held.Load(new Migration.XmlStorageObject(storage ?? (XmlElement)document.CreateElement("Storage")), persistence);
            }
            foreach (PersistableAddinBase addin in Session.Current.Addins.OfType<PersistableAddinBase>().Where(a => a.PersistedVersion != null && a.PersistedVersion < a.Version))
                foreach (PersistenceScope scope in new[] { PersistenceScope.Project, PersistenceScope.GlobalDesignPoint, PersistenceScope.DesignPoint, PersistenceScope.LocalDesignPoint })
                    addin.Migrate(persistence, scope);
        }

        /// <summary>Makes the file's containers again in the project; gives each with the add-in owning its type.</summary>
        internal static List<KeyValuePair<DataContainerReference, PersistableAddinBase>> Read(Project project, XmlElement root)
        {
            var restored = new List<KeyValuePair<DataContainerReference, PersistableAddinBase>>();
            XmlElement element = root["Contents"];
            if (element == null) return restored;
            var contents = new ProjectContents(project);
            var filled = new List<KeyValuePair<XmlElement, DataObject>>();
            foreach (XmlElement listed in element.GetElementsByTagName("Container").Cast<XmlElement>().Where(e => e.ParentNode == element))
            {
                string type = listed.GetAttribute("type");
                int colon = type.IndexOf(':');
                PersistableAddinBase owner = colon < 0 ? null : Session.Current.Addins.OfType<PersistableAddinBase>().FirstOrDefault(a => a.GetType().FullName == type.Substring(0, colon));
                IDataContainer container = null;
                if (owner != null)
                {
                    try { container = owner.CreateContainer(type); }
                    catch (NotSupportedException) { }
                }
                // One no add-in makes is made again as the class it was saved as, by its (type) constructor where it has one.
                if (container == null)
                {
                    ConstructorInfo typed = listed.HasAttribute("class") ? ResolveType(listed.GetAttribute("class")).GetConstructor(new[] { typeof(string) }) : null;
                    container = typed != null ? (IDataContainer)typed.Invoke(new object[] { type }) : new DataObjectContainer(type);
                }
                var reference = new DataContainerReference(listed.GetAttribute("name"), listed.HasAttribute("base") ? listed.GetAttribute("base") : null);
                project.RestoreContainer(container, reference, listed.HasAttribute("static") ? listed.GetAttribute("static") : null);
                if (listed.HasAttribute("pending")) project.RestorePendingRefresh(reference, listed.GetAttribute("pending").Split(' ').Select(t => long.Parse(t, CultureInfo.InvariantCulture)).ToArray());
                restored.Add(new KeyValuePair<DataContainerReference, PersistableAddinBase>(reference, owner));
                DataObjectContainer held = container as DataObjectContainer;
                var saved = new List<DataObject>();
                foreach (XmlElement item in listed.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Object"))
                {
                    Type objectType = ResolveType(item.GetAttribute("type"));
                    // Each object is made as its add-in makes it, by its (name, container) constructor (the fields that
                    // only the constructor sets, 017's parameter caches, 054's editor lock); one without such a
                    // constructor is made without one.
                    ConstructorInfo made = held == null ? null : objectType.GetConstructor(
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string), typeof(DataObjectContainer) }, null);
                    DataObject data;
                    if (made != null) data = (DataObject)made.Invoke(new object[] { WrittenText(item, "BaseName"), held });
                    else
                    {
                        data = (DataObject)FormatterServices.GetUninitializedObject(objectType);
                        // The fields such an object does not have written are as its constructor leaves them: its collections empty.
                        if (AddsOwnData(objectType))
                            foreach (FieldInfo field in AllFields(objectType).Except(Members(objectType).OfType<FieldInfo>()))
                                if (IsCollection(field.FieldType)) field.SetValue(data, Activator.CreateInstance(field.FieldType, true));
                    }
                    saved.Add(data);
                    contents.objects[int.Parse(item.GetAttribute("id"), CultureInfo.InvariantCulture)] = data;
                    filled.Add(new KeyValuePair<XmlElement, DataObject>(item, data));
                }
                // The container holds the file's objects, in their saved order: not those their constructors made besides.
                if (held != null) held.Restore(saved);
            }
            foreach (var item in filled)
            {
                contents.ReadFields(item.Key, item.Value);
                if (item.Key["augmented"] != null) item.Value.PersistedPairs = (Dictionary<string, object>)contents.ReadValue(item.Key["augmented"]);
            }
            return restored;
        }

        /// <summary>The containers (name and type) and their data objects (their references) the file's contents name, as
        /// SaveCommand.Listing gives a project's; null where the file has no contents.</summary>
        internal static List<string> Listing(XmlElement root)
        {
            XmlElement element = root["Contents"];
            if (element == null) return null;
            var lines = new List<string>();
            foreach (XmlElement listed in element.ChildNodes.OfType<XmlElement>())
            {
                var container = new DataContainerReference(listed.GetAttribute("name"), null);
                lines.Add(container + " " + listed.GetAttribute("type"));
                foreach (XmlElement item in listed.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Object"))
                    lines.Add("  " + new DataReference(container, WrittenText(item, "Name"), WrittenText(item, "EntityType"), null));
            }
            return lines;
        }

        /// <summary>The text written for a DataObject property (its field, as WriteFields names it).</summary>
        private static string WrittenText(XmlElement item, string property)
        {
            string key = MemberKey(typeof(DataObject).GetField("<" + property + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic));
            XmlElement written = item.ChildNodes.OfType<XmlElement>().First(f => f.GetAttribute("n") == key);
            return written.HasAttribute("null") ? null : written.GetAttribute("text");
        }

        private int Number(object value)
        {
            int id = ids.Count + 1;
            ids[value] = id;
            return id;
        }

        private static XmlElement Append(XmlElement parent, string name)
        {
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        /// <summary>What is written of an object: all fields of the framework's and the runtime's types; of an add-in's types
        /// their public fields and [Spec] members (the data they declare; their private links to the add-in's run-time
        /// objects are not the project's); of a data object, the framework's fields but its adapted object, which its add-in gives
        /// it back (from the object's own data pairs, or its container's Load); of a data object that adds its own data pairs,
        /// its add-in's [Spec] members only (it takes the rest back from its pairs). Delegates (event handlers) and
        /// members whose [Spec] is marked IsPersistent = false are not written.</summary>
        private static IEnumerable<MemberInfo> Members(Type type)
        {
            bool own = AddsOwnData(type);
            for (Type level = type; level != null && level != typeof(object); level = level.BaseType)
            {
                bool whole = level.Assembly == typeof(DataObject).Assembly || IsRuntimeType(level);
                const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (FieldInfo field in level.GetFields(declared))
                    if (!typeof(Delegate).IsAssignableFrom(field.FieldType) && Persistent(field) && (whole && field.Name != "<AdaptedObject>k__BackingField" || field.IsPublic && !own || Attribute.IsDefined(field, typeof(SpecAttribute)))) yield return field;
                if (whole) continue;
                foreach (PropertyInfo property in level.GetProperties(declared))
                    if (Attribute.IsDefined(property, typeof(SpecAttribute)) && Persistent(property) && property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0) yield return property;
            }
        }

        private static bool Persistent(MemberInfo member)
        {
            SpecAttribute spec = (SpecAttribute)Attribute.GetCustomAttribute(member, typeof(SpecAttribute));
            return spec == null || spec.IsPersistent;
        }

        /// <summary>A data object that adds its own data to what is saved of it (overrides AugmentPersistedData).</summary>
        private static bool AddsOwnData(Type type)
        {
            return typeof(DataObject).IsAssignableFrom(type) && type.GetMethod("AugmentPersistedData").DeclaringType != typeof(DataObject);
        }

        private static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type level = type; level != null && level != typeof(object); level = level.BaseType)
                foreach (FieldInfo field in level.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return field;
        }

        private static string MemberKey(MemberInfo member) { return member.DeclaringType.Name + "." + member.Name; }

        private void WriteFields(XmlElement element, object value)
        {
            foreach (MemberInfo member in Members(value.GetType()))
            {
                XmlElement written = Append(element, "f");
                written.SetAttribute("n", MemberKey(member));
                FieldInfo field = member as FieldInfo;
                WriteValue(written, field != null ? field.GetValue(value) : ((PropertyInfo)member).GetValue(value, null));
            }
        }

        private void ReadFields(XmlElement element, object value)
        {
            Dictionary<string, MemberInfo> members = Members(value.GetType()).GroupBy(MemberKey).ToDictionary(g => g.Key, g => g.First());
            foreach (XmlElement written in element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "f"))
            {
                MemberInfo member;
                if (!members.TryGetValue(written.GetAttribute("n"), out member)) continue;
                FieldInfo field = member as FieldInfo;
                if (field != null) field.SetValue(value, ReadValue(written));
                else ((PropertyInfo)member).SetValue(value, ReadValue(written), null);
            }
        }

        /// <summary>Plain values, written as text.</summary>
        private static bool IsText(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid)
                || type == typeof(TimeSpan) || type == typeof(Version) || type == typeof(Uri);
        }

        /// <summary>Types of the runtime and of the scripting engine: written only as plain values or collections.</summary>
        private static bool IsRuntimeType(Type type)
        {
            string assembly = type.Assembly.GetName().Name;
            return assembly == "mscorlib" || assembly == "netstandard" || assembly.StartsWith("System", StringComparison.Ordinal) || assembly.StartsWith("Microsoft.", StringComparison.Ordinal)
                || assembly.StartsWith("IronPython", StringComparison.Ordinal) || assembly.StartsWith("Mono.", StringComparison.Ordinal);
        }

        private static bool IsCollection(Type type)
        {
            return typeof(IEnumerable).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null
                && (typeof(IDictionary).IsAssignableFrom(type) || type.GetMethods().Any(m => m.Name == "Add" && m.GetParameters().Length == 1));
        }

        private static bool IsSkipped(Type type)
        {
            return typeof(Delegate).IsAssignableFrom(type) || typeof(MarshalByRefObject).IsAssignableFrom(type) || typeof(AddinBase).IsAssignableFrom(type)
                || type == typeof(Session) || type.IsPointer || type == typeof(IntPtr) || type == typeof(UIntPtr) || typeof(MemberInfo).IsAssignableFrom(type) && !typeof(Type).IsAssignableFrom(type)
                || IsRuntimeType(type) && !type.IsSerializable && !typeof(Type).IsAssignableFrom(type);
        }

        private void WriteValue(XmlElement element, object value)
        {
            if (value == null) { element.SetAttribute("null", "1"); return; }
            int id;
            Type type = value.GetType();
            IDataContainer container = value as IDataContainer;
            if (container != null)
            {
                if (container.ContainerReference != null) element.SetAttribute("container", container.ContainerReference.Name);
                else element.SetAttribute("null", "1");
                return;
            }
            if (value is Project) { element.SetAttribute("project", "1"); return; }
            // A data reference (and its identifier) is a value, one instance standing for an object wherever it is held: written
            // whole each time.
            if (!type.IsValueType && !(value is DataReference || value is DataIdentifier) && ids.TryGetValue(value, out id)) { element.SetAttribute("ref", id.ToString(CultureInfo.InvariantCulture)); return; }
            if (IsSkipped(type)) { element.SetAttribute("null", "1"); return; }
            if (value is Type) { element.SetAttribute("typeof", ((Type)value).AssemblyQualifiedName); return; }
            element.SetAttribute("type", type.AssemblyQualifiedName);
            if (IsText(type)) { element.SetAttribute("text", Text(value)); return; }
            if (!type.IsValueType && type != typeof(string)) element.SetAttribute("id", Number(value).ToString(CultureInfo.InvariantCulture));
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null && (type.IsArray || IsCollection(type)))
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    XmlElement pair = Append(element, "e");
                    WriteValue(Append(pair, "k"), entry.Key);
                    WriteValue(Append(pair, "v"), entry.Value);
                }
            }
            else if (type.IsArray || IsCollection(type))
            {
                foreach (object item in (IEnumerable)value) WriteValue(Append(element, "i"), item);
            }
            else WriteFields(element, value);
        }

        private object ReadValue(XmlElement element)
        {
            if (element.HasAttribute("null")) return null;
            if (element.HasAttribute("container"))
            {
                DataContainerReference reference = project.GetContainers().FirstOrDefault(c => c.Name == element.GetAttribute("container"));
                return reference == null ? null : project.GetContainerObject(reference, (string)null);
            }
            if (element.HasAttribute("project")) return project;
            if (element.HasAttribute("ref")) return objects[int.Parse(element.GetAttribute("ref"), CultureInfo.InvariantCulture)];
            if (element.HasAttribute("typeof")) return ResolveType(element.GetAttribute("typeof"));
            Type type = ResolveType(element.GetAttribute("type"));
            if (IsText(type)) return Parse(type, element.GetAttribute("text"));
            List<XmlElement> items = element.ChildNodes.OfType<XmlElement>().ToList();
            object value;
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                Register(element, array);
                for (int i = 0; i < items.Count; i++) array.SetValue(ReadValue(items[i]), i);
                return array;
            }
            if (IsCollection(type))
            {
                value = Activator.CreateInstance(type, true);
                Register(element, value);
                IDictionary dictionary = value as IDictionary;
                MethodInfo add = dictionary != null ? null : type.GetMethods().First(m => m.Name == "Add" && m.GetParameters().Length == 1);
                foreach (XmlElement item in items)
                {
                    if (dictionary != null) dictionary[ReadValue(item["k"])] = ReadValue(item["v"]);
                    else add.Invoke(value, new[] { ReadValue(item) });
                }
                return value;
            }
            value = type == typeof(object) ? new object() : FormatterServices.GetUninitializedObject(type);
            Register(element, value);
            ReadFields(element, value);
            // A container's reference is the project's own (its add-ins compare them as objects).
            DataContainerReference container = value as DataContainerReference;
            if (container != null) Register(element, value = project.GetContainers().FirstOrDefault(c => c.Equals(container)) ?? value);
            return value;
        }

        private void Register(XmlElement element, object value)
        {
            if (element.HasAttribute("id")) objects[int.Parse(element.GetAttribute("id"), CultureInfo.InvariantCulture)] = value;
        }

        private static string Text(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToBinary().ToString(CultureInfo.InvariantCulture);
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is float) return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Parse(Type type, string text)
        {
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(DateTime)) return DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture));
            if (type == typeof(Guid)) return new Guid(text);
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(Version)) return new Version(text);
            if (type == typeof(Uri)) return new Uri(text, UriKind.RelativeOrAbsolute);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>A type by its assembly-qualified name, its assemblies among those loaded (add-ins are loaded from their files).</summary>
        private static Type ResolveType(string name)
        {
            return Type.GetType(name, assembly => AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == assembly.FullName)
                ?? AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assembly.Name) ?? Assembly.Load(assembly), null, true);
        }

        private sealed class SameObject : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object value) { return RuntimeHelpers.GetHashCode(value); }
        }
    }
}
