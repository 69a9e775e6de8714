// Stand-in of the structural editor's CAERep library (see README): an in-memory tree of typed objects with
// properties, saved as XML, with the members 096 calls.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Melmedex.Common.Interop.CAERepObjects
{
    public partial interface ICAEFactory
    {
        dynamic createCAEPropertyValue(object value);
    }

    public partial interface ICAEIdentity
    {
        string Type { get; }
        string Name { get; }
        uint Id { get; }
    }

    public partial interface ICAEPropertyValue
    {
        object Value { get; set; }
    }

    /// <summary>The database of a solve's CAERep objects: a root group, written to a file by save.</summary>
    public class CAEDatabase : ICAEDatabase
    {
        private readonly CAEFactory _factory = new CAEFactory();
        private readonly CAEObject _root = new CAEObject(new CAEIdentity("CAERepOutput", "CAERepOutput", 0));

        public CAEDatabase()
        {
            NextId = 1u;
        }

        public dynamic NextId { get; set; }

        public dynamic getCAERep() { return _root; }

        public dynamic getFactory() { return _factory; }

        public void save(string path)
        {
            new XDocument(_root.ToXml()).Save(path);
        }
    }

    public class CAEFactory : ICAEFactory
    {
        public dynamic createCAEIdentity(object type, object name, object id)
        {
            return new CAEIdentity((string)type, (string)name, System.Convert.ToUInt32(id));
        }

        public dynamic createCAEObject(object identity) { return new CAEObject((ICAEIdentity)identity); }

        public dynamic createCAEPropertyValue(object value) { return new CAEPropertyValue { Value = value }; }
    }

    public class CAEIdentity : ICAEIdentity
    {
        public CAEIdentity(string type, string name, uint id)
        {
            Type = type;
            Name = name;
            Id = id;
        }

        public string Type { get; private set; }
        public string Name { get; private set; }
        public uint Id { get; private set; }
    }

    public class CAEPropertyValue : ICAEPropertyValue
    {
        public object Value { get; set; }
    }

    /// <summary>An object of the tree: its children (a child asked for by type and name is made if missing)
    /// and its properties (a property read before it is set reads as an empty value).</summary>
    public class CAEObject : ICAEObject
    {
        private readonly List<CAEObject> _children = new List<CAEObject>();
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public CAEObject(ICAEIdentity identity) { Identity = identity; }

        public ICAEIdentity Identity { get; private set; }

        public dynamic addChild(object child)
        {
            _children.Add((CAEObject)child);
            return child;
        }

        public dynamic getChild(object type, object name)
        {
            var child = _children.FirstOrDefault(c => c.Identity.Type == (string)type && c.Identity.Name == (string)name);
            if (child == null)
                _children.Add(child = new CAEObject(new CAEIdentity((string)type, (string)name, 0)));
            return child;
        }

        public dynamic getProperty(object name)
        {
            object value;
            return new CAEPropertyValue { Value = _properties.TryGetValue((string)name, out value) ? value : null };
        }

        public dynamic setProperty(object name, object value)
        {
            var property = value as ICAEPropertyValue;
            _properties[(string)name] = property != null ? property.Value : value;
            return null;
        }

        internal XElement ToXml()
        {
            return new XElement(Identity.Type,
                new XAttribute("name", Identity.Name), new XAttribute("id", Identity.Id),
                _properties.Select(p => new XElement("property", new XAttribute("name", p.Key), p.Value)),
                _children.Select(c => c.ToXml()));
        }
    }
}
