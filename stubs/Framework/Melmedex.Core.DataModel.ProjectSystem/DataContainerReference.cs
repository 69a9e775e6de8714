// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>Points at one container of the project by its id.</summary>
    public partial class DataContainerReference : IEquatable<DataContainerReference>
    {
        public DataContainerReference(string id) { Id = id; }

        public string Id { get; private set; }

        public bool Equals(DataContainerReference other) { return other != null && other.Id == Id; }
        public override bool Equals(object obj) { return Equals(obj as DataContainerReference); }
        public override int GetHashCode() { return Id.GetHashCode(); }
        public override string ToString() { return Id; }
    }
}
