// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>Points at one container of the project: Name is unique in the project, BaseName is the name it was added under.</summary>
    public partial class DataContainerReference : IEquatable<DataContainerReference>
    {
        public DataContainerReference(string name, string baseName)
        {
            Name = name;
            BaseName = baseName;
        }

        public string Name { get; private set; }
        public string BaseName { get; private set; }

        public bool Equals(DataContainerReference other) { return other != null && other.Name == Name; }
        public override bool Equals(object obj) { return Equals(obj as DataContainerReference); }
        public override int GetHashCode() { return Name.GetHashCode(); }
        public override string ToString() { return Name; }
    }
}
