// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel
{
    /// <summary>Points at one data object: its container, its name there, and its entity type.</summary>
    public partial class DataReference : IEquatable<DataReference>
    {
        public DataReference(DataContainerReference container, string name, string type, string baseName)
        {
            Container = container;
            DataIdentifier = new DataIdentifier(container?.Name, type, name) { Container = container };
            Type = type;
            BaseName = baseName;
        }

        public DataContainerReference Container { get; private set; }
        public DataIdentifier DataIdentifier { get; private set; }
        public string Name { get { return DataIdentifier.Name; } }
        public string BaseName { get; private set; }
        public string Type { get; private set; }

        public bool Equals(DataReference other)
        {
            return other != null && Equals(Container, other.Container) && Name == other.Name && Type == other.Type;
        }

        public override bool Equals(object obj) { return Equals(obj as DataReference); }
        public override int GetHashCode() { return (Container == null ? 0 : Container.GetHashCode()) ^ Name.GetHashCode(); }
        public override string ToString() { return Type + ":" + Container + "/" + Name; }
    }
}
