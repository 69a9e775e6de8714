// Stand-in of the EKM connector client library: the repository's objects as the client sees them
// (see Server.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.melmedex.ingress.connector.model
{
    /// <summary>A file or folder of the repository, read from the server for one user.</summary>
    public class ModelObject
    {
        internal com.melmedex.ingress.client.api.DataManager Owner;
        internal string User;
        internal bool Container;
        internal bool LockedState;
        internal string CheckedOutBy;
        internal bool Versioned;
        internal DateTime Modified;

        public ModelObject Parent { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public int ArchiveId { get; set; }
        public spec.ModelSpec Spec { get; set; }
        public PropertyMap Properties { get; private set; }

        public ModelObject()
        {
            Properties = new PropertyMap();
        }

        /// <summary>The path shown to the user: the same as Path here.</summary>
        public string GetViewPath() { return Path; }

        public string GetDisplayName() { return Name; }

        public string GetTypeName() { return Spec == null ? null : Spec.TypeName; }

        public bool IsContainer() { return Container; }

        public bool IsFile() { return !Container; }

        /// <summary>True for an object that is on this machine only (never one read from a server).</summary>
        public bool IsLocal() { return Owner == null; }

        public bool IsUnderVersionControl() { return Versioned; }

        public bool HasLifecycle() { return false; }

        public bool IsCheckedOut(string user) { return Versioned && CheckedOutBy != null && CheckedOutBy == user; }

        public bool IsLocked(string user) { return LockedState && CheckedOutBy == user; }

        public CheckinStatus GetCheckinStatus()
        {
            if (LockedState) return CheckedOutBy == User ? CheckinStatus.LOCKED_SELF : CheckinStatus.LOCKED_OTHERS;
            if (!Versioned) return CheckinStatus.NOT_VERSIONED;
            if (CheckedOutBy == null) return CheckinStatus.CHECKED_IN;
            return CheckedOutBy == User ? CheckinStatus.CHECKED_OUT_SELF : CheckinStatus.CHECKED_OUT_OTHERS;
        }

        /// <summary>A signed-in user may do everything on the objects of his workspace.</summary>
        public bool HasPermission(string permission)
        {
            return Owner != null && Owner.Connection.IsOpen();
        }

        public Variant GetProperty(string name)
        {
            Variant value;
            return Properties.TryGetValue(name, out value) ? value : null;
        }

        public void SetUserProperty(string name, Variant value) { Properties[name] = value; }

        public DateTime GetModificationTime() { return Modified; }

        public ModelObject GetChild(string name)
        {
            return Container && Owner != null ? Owner.FindByPath(Path.TrimEnd('/') + "/" + name) : null;
        }

        public bool HasChild(string name) { return GetChild(name) != null; }

        public string[] GetChildNames() { return Children.Keys.ToArray(); }

        /// <summary>The objects of a folder, by name.</summary>
        public IDictionary<string, ModelObject> Children
        {
            get
            {
                return Container && Owner != null
                    ? Owner.GetListing(Path).ToDictionary(child => child.Name)
                    : new Dictionary<string, ModelObject>();
            }
        }

        public Reference.ReferenceType RefType
        {
            get { return Container ? Reference.ReferenceType.FOLDER : Reference.ReferenceType.FILE; }
        }
    }

    /// <summary>What kind of object a path of the repository names.</summary>
    public class Reference
    {
        public enum ReferenceType
        {
            FOLDER,
            FILE
        }
    }

    /// <summary>An object's properties by name; a missing one reads as null.</summary>
    public class PropertyMap : Dictionary<string, Variant>
    {
        public new Variant this[string name]
        {
            get
            {
                Variant value;
                return TryGetValue(name, out value) ? value : null;
            }
            set { base[name] = value; }
        }
    }

    public enum CheckinStatus
    {
        NOT_VERSIONED,
        CHECKED_IN,
        CHECKED_OUT_SELF,
        CHECKED_OUT_OTHERS,
        LOCKED_SELF,
        LOCKED_OTHERS
    }

    /// <summary>A property value: a string or a list of strings.</summary>
    public class Variant
    {
        private readonly string text;
        private readonly List<string> list;

        internal Variant(string text, List<string> list)
        {
            this.text = text;
            this.list = list;
        }

        public string GetString() { return text ?? (list == null ? null : string.Join(",", list)); }

        public List<string> GetStringList() { return list ?? new List<string> { text }; }

        public override string ToString() { return GetString(); }
    }

    public static class VariantFactory
    {
        public static Variant CreateVariant(string value) { return new Variant(value, null); }

        public static Variant CreateVariant(List<string> value) { return new Variant(null, new List<string>(value)); }
    }

}

namespace com.melmedex.ingress.client.api
{
    /// <summary>One checked-in version of an object.</summary>
    public class VersionHistoryItem
    {
        public string Version { get; internal set; }
        public string Username { get; internal set; }
        public DateTime Date { get; internal set; }
        public string Comment { get; internal set; }
    }
}

namespace com.melmedex.ingress.connector.model.spec
{
    /// <summary>The type of a repository object.</summary>
    public class ModelSpec
    {
        public ModelSpec(string typeName) { TypeName = typeName; }

        public string TypeName { get; private set; }

        public string BaseTypeName { get; internal set; }
    }
}
